namespace kCura.Relativity.Client.DTOs
{
	using System.Runtime.Serialization;

	/// <summary>
	/// The namespace must match the service contract's for WCF to bind these members.
	/// </summary>
	[DataContract(Namespace = "http://services.kcura.com/Relativity.SDK/03/2012")]
	public class QueryResultSet<T> : ResultSet<T> where T : Artifact
	{
		/// <summary>
		/// Gets or sets the token required to retrieve more results.
		/// </summary>
		[DataMember(IsRequired = true)]
		public string QueryToken { get; set; }

		/// <summary>
		/// Internal but still serialized, so it carries over the wire alongside QueryToken.
		/// </summary>
		[DataMember(IsRequired = true)]
		internal string QCMToken { get; set; }

		[DataMember(IsRequired = true)]
		public int TotalCount { get; set; }
	}
}
