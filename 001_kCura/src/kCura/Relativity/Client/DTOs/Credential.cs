/*
 * Credential artifact with one cached Name property: the getter reads the Name field only while
 * the cache is null or whitespace and ignores FieldNotFoundException, and the setter writes both
 * the cache and the field.
 */
using kCura.Relativity.Client.DTOs.Attributes;

namespace kCura.Relativity.Client.DTOs
{
	[Artifact("Credential", "Artifact", "Name")]
	public class Credential : Artifact
	{
		private string _name;

		public Credential()
			: this(0)
		{
		}

		public Credential(int artifactID)
			: base(artifactID)
		{
			ArtifactTypeID = 43;
			ArtifactTypeName = "Credential";
			IsStatic = true;
		}

		[Field("Name", FieldType.FixedLengthText, 200)]
		public string Name
		{
			get
			{
				if (string.IsNullOrWhiteSpace(_name))
				{
					try
					{ _name = this["Name"].ValueAsFixedLengthText; }
					catch (FieldNotFoundException)
					{}
				}

				return _name;
			}
			set
			{
				_name = value;
				SetFieldValue("Name", value);
			}
		}
	}
}
