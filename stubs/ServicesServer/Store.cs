// Stand-in for the platform's data behind its web services: sign-in tokens, and the artifacts of
// each workspace, in memory. Artifact IDs come from one counter. An artifact type is itself an
// artifact of the type "Object Type" (its descriptor artifact type ID is the type's ID), found by
// ID, name or GUID; a type first named in a write is registered then. Field values are kept as the
// request names the field (GUID, name or ID). Callers take Lock around every use of the store.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using kCura.Relativity.Client;

namespace ServicesServer
{
	public class Store
	{
		/// <summary>
		/// The user name that the client sends, with an empty password, for integrated sign-in.
		/// </summary>
		public const string INTEGRATED_USER = "x_DEFAULT_EMPTY_USER_x";
		public const string OBJECT_TYPE = "Object Type";
		public const string TEXT_IDENTIFIER = "Relativity Text Identifier";
		private const string INVALID_TOKEN = "The authentication token is not valid.";

		private readonly IDictionary<string, string> _users;
		private readonly Dictionary<string, string> _tokenUsers = new Dictionary<string, string>();
		private readonly Dictionary<int, Dictionary<int, StoredArtifact>> _workspaces = new Dictionary<int, Dictionary<int, StoredArtifact>>();
		private int _lastID = 1000000;

		public readonly object Lock = new object();

		public Store(IDictionary<string, string> users)
		{
			_users = users;
		}

		public int NextID()
		{
			return ++_lastID;
		}

		#region Sign-in

		/// <summary>
		/// Returns a new token for a configured user with the right password, or for the
		/// integrated placeholder user with an empty password; null otherwise.
		/// </summary>
		public string SignIn(string userName, string password)
		{
			string expected;
			bool known = userName == INTEGRATED_USER ? password == string.Empty : userName != null && _users.TryGetValue(userName, out expected) && expected == password;
			return known ? IssueToken(userName) : null;
		}

		public bool IsUser(string userName)
		{
			return userName == INTEGRATED_USER || (userName != null && _users.ContainsKey(userName));
		}

		public string IssueToken(string userName)
		{
			string token = Guid.NewGuid().ToString("N");
			_tokenUsers[token] = userName;
			return token;
		}

		/// <summary>
		/// The user a token was issued to, or null for a token not issued here or ended.
		/// </summary>
		public string UserOf(string token)
		{
			string userName;
			return token != null && _tokenUsers.TryGetValue(token, out userName) ? userName : null;
		}

		public void EndToken(string token)
		{
			if (token != null)
			{
				_tokenUsers.Remove(token);
			}
		}

		/// <summary>
		/// The user of the token; a token not issued here is refused with a plain fault, for
		/// operations whose contract declares none.
		/// </summary>
		public string RequireUser(string token)
		{
			string userName = UserOf(token);
			if (userName == null)
			{
				throw new FaultException(INVALID_TOKEN);
			}
			return userName;
		}

		/// <summary>
		/// The user of the token; a token not issued here is refused with the operation's fault.
		/// </summary>
		public string RequireUser<TFault>(string token, Func<string, TFault> fault)
		{
			string userName = UserOf(token);
			if (userName == null)
			{
				throw new FaultException<TFault>(fault(INVALID_TOKEN), INVALID_TOKEN);
			}
			return userName;
		}

		#endregion

		#region Processes

		/// <summary>
		/// The processes that operations started, by ID, as GetProcessState reports them.
		/// </summary>
		public readonly Dictionary<Guid, ProcessInformation> Processes = new Dictionary<Guid, ProcessInformation>();

		#endregion

		#region Files

		/// <summary>
		/// The files on the stand-in's file share, by the remote path that BeginDocumentUpload
		/// gave them (kept by CompleteDocumentUpload), or by a file token (BeginDownload serves a
		/// FileRequest's FileToken from here).
		/// </summary>
		public readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();

		#endregion

		#region Artifacts

		/// <summary>
		/// The artifacts of a workspace by ID (-1 is the instance level); made on first use.
		/// </summary>
		public Dictionary<int, StoredArtifact> Workspace(int workspaceID)
		{
			Dictionary<int, StoredArtifact> workspace;
			if (!_workspaces.TryGetValue(workspaceID, out workspace))
			{
				_workspaces[workspaceID] = workspace = new Dictionary<int, StoredArtifact>();
			}
			return workspace;
		}

		/// <summary>
		/// The artifact with the ID, else (ID 0) the one with the GUID; null when none.
		/// </summary>
		public static StoredArtifact Find(Dictionary<int, StoredArtifact> workspace, int artifactID, Guid? artifactGuid)
		{
			StoredArtifact artifact;
			if (artifactID > 0)
			{
				return workspace.TryGetValue(artifactID, out artifact) ? artifact : null;
			}
			return artifactGuid.HasValue ? workspace.Values.FirstOrDefault(a => a.Guids.Contains(artifactGuid.Value)) : null;
		}

		/// <summary>
		/// The artifact type named by GUID, ID (above 0) or name, in that order; null when none.
		/// </summary>
		public static StoredArtifact FindType(Dictionary<int, StoredArtifact> workspace, int? typeID, string typeName, Guid? typeGuid)
		{
			List<StoredArtifact> types = workspace.Values.Where(a => a.DescriptorArtifactTypeID.HasValue).ToList();
			return types.FirstOrDefault(t => typeGuid.HasValue && t.Guids.Contains(typeGuid.Value))
				?? types.FirstOrDefault(t => typeID > 0 && t.DescriptorArtifactTypeID == typeID)
				?? types.FirstOrDefault(t => !string.IsNullOrEmpty(typeName) && string.Equals(t.Name, typeName, StringComparison.OrdinalIgnoreCase));
		}

		/// <summary>
		/// True when the request names a type: by GUID, ID (above 0) or name.
		/// </summary>
		public static bool NamesType(int? typeID, string typeName, Guid? typeGuid)
		{
			return typeGuid.HasValue || typeID > 0 || !string.IsNullOrEmpty(typeName);
		}

		/// <summary>
		/// True when the request names no type or names the artifact's type.
		/// </summary>
		public static bool IsOfType(Dictionary<int, StoredArtifact> workspace, StoredArtifact artifact, int? typeID, string typeName, Guid? typeGuid)
		{
			return !NamesType(typeID, typeName, typeGuid) || FindType(workspace, typeID, typeName, typeGuid) == artifact.Type;
		}

		/// <summary>
		/// The type named by GUID, ID or name, registered when not known yet (named after its
		/// GUID when the request gives no name); null when the request names none.
		/// </summary>
		public StoredArtifact ResolveType(Dictionary<int, StoredArtifact> workspace, int? typeID, string typeName, Guid? typeGuid)
		{
			StoredArtifact type = FindType(workspace, typeID, typeName, typeGuid);
			if (type != null || !NamesType(typeID, typeName, typeGuid))
			{
				return type;
			}
			type = new StoredArtifact(NextID()) { DescriptorArtifactTypeID = typeID > 0 ? typeID.Value : NextID() };
			if (typeGuid.HasValue)
			{
				type.Guids.Add(typeGuid.Value);
			}
			type.Write(new Field(TEXT_IDENTIFIER, typeName ?? (typeGuid.HasValue ? typeGuid.Value.ToString() : null)) { FieldCategory = FieldCategory.Identifier });
			type.Type = string.Equals(type.Name, OBJECT_TYPE, StringComparison.OrdinalIgnoreCase) ? type : ResolveType(workspace, null, OBJECT_TYPE, null);
			workspace[type.ArtifactID] = type;
			return type;
		}

		#endregion
	}

	/// <summary>
	/// An artifact as the store keeps it.
	/// </summary>
	public class StoredArtifact
	{
		public StoredArtifact(int artifactID)
		{
			ArtifactID = artifactID;
			Guids = new List<Guid>();
			Fields = new List<Field>();
		}

		public int ArtifactID { get; private set; }

		/// <summary>
		/// The artifact's type (an artifact of the type "Object Type").
		/// </summary>
		public StoredArtifact Type { get; set; }

		/// <summary>
		/// For an artifact type: the type's ID. Null for any other artifact.
		/// </summary>
		public int? DescriptorArtifactTypeID { get; set; }

		public int? ParentArtifactID { get; set; }

		public List<Guid> Guids { get; private set; }

		public List<Field> Fields { get; private set; }

		/// <summary>
		/// The value of the identifier field, if any.
		/// </summary>
		public string Name
		{
			get
			{
				Field identifier = Fields.FirstOrDefault(IsIdentifier);
				return identifier == null ? null : identifier.Value as string;
			}
		}

		/// <summary>
		/// The stored field that the requested one names (by a GUID, the name or the ID; the
		/// identifier field also by being one); null when none.
		/// </summary>
		public Field FieldFor(Field requested)
		{
			List<Guid> guids = GuidsOf(requested);
			return Fields.FirstOrDefault(f => GuidsOf(f).Intersect(guids).Any()
				|| (!string.IsNullOrEmpty(requested.Name) && string.Equals(f.Name, requested.Name, StringComparison.OrdinalIgnoreCase))
				|| (requested.ArtifactID > 0 && f.ArtifactID == requested.ArtifactID)
				|| (IsIdentifier(requested) && IsIdentifier(f)));
		}

		/// <summary>
		/// Sets a field's value, adding to the stored field the names the request gives it.
		/// </summary>
		public void Write(Field requested)
		{
			Field stored = FieldFor(requested);
			if (stored == null)
			{
				Fields.Add(stored = new Field(requested.Name) { FieldCategory = requested.FieldCategory, FieldType = requested.FieldType });
			}
			stored.ArtifactGuids = GuidsOf(stored).Union(GuidsOf(requested)).ToList();
			stored.Name = stored.Name ?? requested.Name;
			stored.ArtifactID = requested.ArtifactID > 0 ? requested.ArtifactID : stored.ArtifactID;
			stored.Value = requested.Value;
		}

		/// <summary>
		/// The requested field as read: the stored value, with the request's names (GUIDs, name and
		/// ID) and those stored. The body of a Relativity Script (28) is answered as XML, as the
		/// platform answers it.
		/// </summary>
		public Field Read(Field requested)
		{
			Field stored = FieldFor(requested) ?? new Field(requested.Name) { FieldCategory = requested.FieldCategory, FieldType = requested.FieldType };
			bool scriptBody = stored.Value is string && string.Equals(stored.Name, "Body", StringComparison.OrdinalIgnoreCase) && Type != null
				&& (Type.DescriptorArtifactTypeID == 28 || string.Equals(Type.Name, "Relativity Script", StringComparison.OrdinalIgnoreCase));
			return new Field(GuidsOf(requested).Union(GuidsOf(stored)).ToList(), requested.Name ?? stored.Name, scriptBody ? new XmlContainer((string)stored.Value) : stored.Value, stored.FieldCategory, stored.FieldType)
			{
				ArtifactID = requested.ArtifactID > 0 ? requested.ArtifactID : stored.ArtifactID
			};
		}

		public static bool IsIdentifier(Field field)
		{
			return field.FieldCategory == FieldCategory.Identifier || string.Equals(field.Name, Store.TEXT_IDENTIFIER, StringComparison.OrdinalIgnoreCase);
		}

		private static List<Guid> GuidsOf(Field field)
		{
			return field.ArtifactGuids ?? new List<Guid>();
		}
	}
}
