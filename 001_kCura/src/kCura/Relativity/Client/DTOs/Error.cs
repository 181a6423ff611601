/*
 * Error artifact whose properties read and write named fields directly with no caching, so each
 * get goes to the indexer again. Text properties use the fixed-length or long-text accessors, and
 * the workspace is a single-object reference.
 */
using System;
using kCura.Relativity.Client.DTOs.Attributes;

namespace kCura.Relativity.Client.DTOs
{
	[Artifact("Error", "Workspace", null)]
	public class Error : Artifact
	{
		public Error()
			: this(0)
		{
		}

		/// <summary>
		/// Sets the fixed type ID and name and marks the artifact static; the parameterless
		/// constructor chains here with ID 0.
		/// </summary>
		public Error(int artifactID)
			: base(artifactID)
		{
			ArtifactTypeID = 18;
			ArtifactTypeName = "Error";
			IsStatic = true;
		}

		#region "Fields" 

		[Field("Full Error", FieldType.LongText)]
		public string FullError
		{
			get { return this["Full Error"].ValueAsLongText; }
			set { SetFieldValue("Full Error", value); }
		}

		[Field("Message", FieldType.FixedLengthText, 200)]
		public string Message
		{
			get { return this["Message"].ValueAsFixedLengthText; }
			set { SetFieldValue("Message", value); }
		}

		[Field("Send Notification", FieldType.YesNo)]
		public Boolean? SendNotification
		{
			get { return this["Send Notification"].ValueAsYesNo; }
			set { SetFieldValue("Send Notification", value); }
		}

		[Field("Server", FieldType.FixedLengthText, 255)]
		public string Server
		{
			get { return this["Server"].ValueAsFixedLengthText; }
			set { SetFieldValue("Server", value); }
		}

		[Field("Source", FieldType.FixedLengthText, 255)]
		public string Source
		{
			get { return this["Source"].ValueAsFixedLengthText; }
			set { SetFieldValue("Source", value); }
		}

		[Field("URL", FieldType.FixedLengthText, 2000)]
		public string URL
		{
			get { return this["URL"].ValueAsFixedLengthText; }
			set { SetFieldValue("URL", value); }
		}

		[Field("Workspace", FieldType.SingleObject, "Workspace", typeof(Workspace))]
		public Workspace Workspace
		{
			// The single object is cast to Workspace, so null stays null, but an object of another
			// type throws InvalidCastException.
			get { return (Workspace) this["Workspace"].ValueAsSingleObject; }
			set { SetFieldValue("Workspace", value); }
		}

		#endregion //Fields
	}
}
