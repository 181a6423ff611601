/*
 * Folder artifact with a fixed type ID and name, marked static, exposing one uncached Name
 * property that reads and writes the "Name" field directly.
 */
using kCura.Relativity.Client.DTOs.Attributes;

namespace kCura.Relativity.Client.DTOs
{
	[Artifact("Folder", null, "Name")]
	public class Folder: Artifact
	{
		public Folder()
			: this(0)
		{
		}

		public Folder(int artifactID)
			: base(artifactID)
		{
			ArtifactTypeID = 9;
			ArtifactTypeName = "Folder";
			IsStatic = true;
		}

		#region "Fields" 

		[Field("Name", FieldType.FixedLengthText, 255)]
		public string Name
		{
			get { return this["Name"].ValueAsFixedLengthText; }
			set { SetFieldValue("Name", value); }
		}

		#endregion //Fields
	}
}
