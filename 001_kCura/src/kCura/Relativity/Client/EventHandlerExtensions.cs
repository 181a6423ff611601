using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace kCura.Relativity.Client
{
	/// <summary>
	/// Class holding a bunch of extension methods for EventHandlers, that are available in RSAPI.
	/// </summary>
	public static class EventHandlerExtensions
	{
		private static readonly UnicodeEncoding _encoding = new UnicodeEncoding();

		/// <summary>
		/// Sets the eventhandlers ActiveArtifact to the given Artifcat.
		/// </summary>
		/// <remarks>ATTENTION: RSAPI objects have only client-side validation. (SingleObject fields will accept any value).
		/// ( the validation is done only upon persisting in DB, which a ActiveArtifact won't be).
		/// If RSAPI Artifiact breakes ActiveArtifact constraints, (for example SignleChoice field recieves multiple values),
		/// the first value will be taken and rest ommited)</remarks>
		/// <param name="rsapiArtifact">Artifact to take values from.</param>
		/// <param name="eventHandler">EH to modify its ActiveArtifact.</param>
		/// <exception cref="System.InvalidOperationException">Workspace ID and Artifact ID of ActiveArtifact and Artifact must match.</exception>
		public static void SetActiveArtifactFromRSAPI(this kCura.EventHandler.EventHandlerBase eventHandler, kCura.Relativity.Client.Artifact rsapiArtifact)
		{
			// Workspace, artifact ID and parent must always match. Type ID and type name are
			// compared only when the fetched artifact supplies them.
			if ((eventHandler.Application.ArtifactID != rsapiArtifact.WorkspaceID) ||
				(eventHandler.ActiveArtifact.ArtifactID != rsapiArtifact.ArtifactID) ||
				(eventHandler.ActiveArtifact.ParentArtifactID != rsapiArtifact.ParentArtifactID) ||
				(rsapiArtifact.ArtifactTypeID != null && eventHandler.ActiveArtifact.ArtifactTypeID != rsapiArtifact.ArtifactTypeID)
                || ((rsapiArtifact.ArtifactTypeName != null) && (eventHandler.ActiveArtifact.ArtifactTypeName != rsapiArtifact.ArtifactTypeName)))
				throw new InvalidOperationException("The Event Handler ActiveArtifact cannot change it's Worksapce, ArtifactID, or Artifact Type.");

			//Edit name
			var nameField = eventHandler.ActiveArtifact.Fields.Cast<kCura.EventHandler.Field>().FirstOrDefault(f => f.FieldCategoryID == (int)FieldCategory.Identifier);
			if (nameField != null)
				nameField.Value.Value = rsapiArtifact.Name;


			foreach (kCura.Relativity.Client.Field rsapiField in rsapiArtifact.Fields)
			{
				// The indexer is keyed by field artifact ID, so every fetched field must exist on
				// the ActiveArtifact.
				var ehField = eventHandler.ActiveArtifact.Fields[rsapiField.ArtifactID];
				switch ((FieldType)ehField.FieldTypeID)
				{
					case FieldType.FixedLengthText:
					case FieldType.LongText:
						// Text values are expected as byte arrays in UTF-16 little-endian, which
						// UnicodeEncoding decodes by default.
						ehField.Value.Value = rsapiField.Value == null ? null : _encoding.GetString((byte[])rsapiField.Value);
						break;
					case FieldType.SingleObject:
						// An ID of 0 is treated the same as null, so the field becomes empty.
						ehField.Value.Value = rsapiField.Value != null && (int)rsapiField.Value != 0
							? (int?)rsapiField.Value
							: default(int?);
						break;
					case FieldType.MultipleObject:
						var array = (List<int>)rsapiField.Value;
						// Null and empty both become an empty int array, never null.
						ehField.Value.Value = array == null || array.Count == 0
							? new int[0] :
							array.ToArray();
						break;
					case FieldType.User:
						ehField.Value.Value = rsapiField.Value != null ? (int?)((User)rsapiField.Value).ArtifactID : default(int?);
						break;
					case FieldType.SingleChoice:
						// An empty choice collection is assigned when no choice is set, rather
						// than null.
						var rsapiChoice = rsapiField.Value == null ? null : (kCura.Relativity.Client.Choice)rsapiField.Value;
						var ehChoiceCollection = new kCura.EventHandler.ChoiceCollection();
						if (rsapiChoice != null)
							ehChoiceCollection.Add(new kCura.EventHandler.Choice(rsapiChoice.ArtifactID, rsapiChoice.Name));
						ehField.Value.Value = ehChoiceCollection;
						break;
					case FieldType.MultipleChoice:
						var rsapiChoices = rsapiField.Value == null
											? null
											: ((IEnumerable<Choice>)rsapiField.Value).Select(c => new kCura.EventHandler.Choice(c.ArtifactID, c.Name));
						var ehChoices = new kCura.EventHandler.ChoiceCollection();
						if (rsapiChoices != null)
						{
							foreach (var ch in rsapiChoices)
							{
								ehChoices.Add(ch);
							}
						}
						ehField.Value.Value = ehChoices;
						break;
					case FieldType.File:
						//Binary fieldType, makes no sense to support
						break;
					default:
						// The value is assigned as is, with no conversion.
						ehField.Value.Value = rsapiField.Value;
						//The other field types are all primitive
						break;
				}
			}
		}
	}
}
