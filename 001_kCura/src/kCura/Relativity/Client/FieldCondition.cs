/*
 * Base for conditions on a single field. It holds the three ways of naming that field, and each is
 * nullable so a subclass sets only the one it uses.
 */
namespace kCura.Relativity.Client
{
	using System;
	using System.Xml.Serialization;
	using System.Runtime.Serialization;

	[DataContract(Namespace="http://services.kcura.com/Relativity.SDK/03/2012/Query")]
	public class FieldCondition : Condition
	{
		[DataMember(IsRequired = true)]
		public virtual string Field { get; set; }

		[DataMember(IsRequired = true)]
		public virtual Guid? Guid { get; set; }

		[DataMember(IsRequired = true)]
		public virtual int? ArtifactID { get; set; }

		/// <summary>
		/// Identifier has no DataMember attribute, so the data contract serializer never writes it.
		/// </summary>
		internal string Identifier { get; set; }

		public FieldCondition()
		{
		}
	}
}
