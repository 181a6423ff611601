/*
 * Defines the data-contract types that carry results, faults, field values and file-transfer
 * requests for a service, plus helpers that turn byte and int arrays into strings.
 * ExecuteBatchResultSet sums up its per-query ResultSet list into one Success flag. Field holds
 * one named or identified value of any type listed as known. FileRequest is filled from APIOptions
 * before use. Members marked IsRequired must be present when a message is read, or it is rejected.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;

namespace kCura.Relativity.Client{
	/// <summary>
	/// Carries only a message string; it does not derive from System.Exception, so it is sent as
	/// data and cannot be thrown.
	/// </summary>
	[DataContract(Namespace="http://services.kcura.com/Relativity.SDK/03/2012/Exceptions")]
	public class ProcessException {
		[DataMember(IsRequired=true)]
		public string Message { get; set; }
		public ProcessException(string message) { Message = message; }
	}

	[DataContract(Namespace="http://services.kcura.com/Relativity.SDK/03/2012/Exceptions")]
	public class QueryFailureException {
		private string _message;
		[DataMember(IsRequired=true)]
		public string Message {
			get { return _message; }
			set { _message = value; }
		}
		public QueryFailureException(string message) {
			_message = message;
		}
	}

	/// <summary>
	/// Groups the result sets of one batch, with Success and Message describing the batch as a
	/// whole.
	/// </summary>
	[DataContract(Namespace="http://services.kcura.com/Relativity.SDK/03/2012")]
	public class ExecuteBatchResultSet {
		private List<ResultSet> _resultSets = new List<ResultSet>();

		private bool _success;
		private string _message;

		[DataMember(IsRequired=true)]
		public List<ResultSet> ResultSets {
			get { return _resultSets; }
			set { _resultSets = value; }
		}

		[DataMember(IsRequired=true)]
		public string Message {
			get { return _message; }
			set { _message = value; }
		}

		[DataMember(IsRequired=true)]
		public bool Success {
			get { return _success; }
			set { _success = value; }
		}
		// validates batch result set
		internal void ValidateSuccess() {
			_success = true;
			foreach (ResultSet rs in ResultSets) {
				if (!rs.Success) {
					_success = false;
				}
			}
		}
	}

	internal static class Extensions {
		/// <summary>
		/// Decodes the bytes as UTF-16 little-endian, so {0x41, 0x00} gives "A". A null array
		/// raises an exception that is caught, so the result is "".
		/// </summary>
		internal static String GetString(this byte[] data) {
			UnicodeEncoding decoder = new UnicodeEncoding();
			string result = "";
			try { result = decoder.GetString(data); }
			catch(Exception) { result = ""; }
			return result;
		}
		/// <summary>
		/// Joins the numbers with commas and no spaces, so {1, 2, 3} gives "1,2,3" and an empty
		/// array gives "". A null array throws inside the try and also yields "".
		/// </summary>
		internal static String GetString(this int[] data) {
			string result = "";
			ArrayList aList = new ArrayList();
			try { 
				foreach(int item in data) {
					aList.Add(item.ToString());
				}
				result = string.Join(",", (string[])aList.ToArray(typeof(string)));
			}
			catch(Exception) { result = ""; }
			return result;
		}
	}

	/// <summary>
	/// The internal constructors identify the field either by id or by name. The member not given
	/// keeps its default, 0 for FieldId or null for FieldName. The serializer does not run these
	/// constructors when reading a message.
	/// </summary>
	[DataContract(Namespace="http://services.kcura.com/Relativity.SDK/03/2012")]
	public class EmptyFieldFault {
		[DataMember(IsRequired=true)]
		public int ObjectArtifactId;
		[DataMember(IsRequired=true)]
		public int FieldId;
		[DataMember(IsRequired=true)]
		public string FieldName;

		internal EmptyFieldFault(int objArtifactId, int fieldId) { ObjectArtifactId = objArtifactId; FieldId = fieldId; }
		internal EmptyFieldFault(int objArtifactId, string fieldName) { 
			ObjectArtifactId = objArtifactId; FieldName = fieldName; 
		}
	}
	
	[DataContract(Namespace="http://services.kcura.com/Relativity.SDK/03/2012")]
	public class FileSizeMismatchFault {
		[DataMember(IsRequired=true)]
		public long ReceivedSize;
		[DataMember(IsRequired=true)]
		public long ExpectedSize;

		public FileSizeMismatchFault(long received, long expected) { ReceivedSize = received; ExpectedSize = expected; }
	}
	
	[DataContract(Namespace="http://services.kcura.com/Relativity.SDK/03/2012")]
	public class FileTransferFault {
		public FileTransferFault() { }
	}

	[DataContract(Namespace="http://services.kcura.com/Relativity.SDK/03/2012")]
	public class InvalidFieldIdFault {
		[DataMember(IsRequired=true)]
		public int FieldId;

		public InvalidFieldIdFault(int id) { FieldId = id; }
	}

	[DataContract(Namespace="http://services.kcura.com/Relativity.SDK/03/2012")]
	public class InvalidObjectArtifactIdFault {
		[DataMember(IsRequired=true)]
		public int ObjectArtifactId;

		public InvalidObjectArtifactIdFault(int id) { ObjectArtifactId = id; }
	}

	[DataContract(Namespace="http://services.kcura.com/Relativity.SDK/03/2012")]
	public class InvalidWorkspaceIdFault {
		[DataMember(IsRequired=true)]
		public int WorkspaceId;

		public InvalidWorkspaceIdFault(int id) { WorkspaceId = id; }
	}

	[DataContract(Namespace="http://services.kcura.com/Relativity.SDK/03/2012")]
	public class MissingFileFieldFault {
		[DataMember(IsRequired=true)]
		public int FieldId;
		[DataMember(IsRequired=true)]
		public string FieldName;

		/// <summary>
		/// Like EmptyFieldFault, only one of FieldId and FieldName is set, and the other stays 0 or
		/// null.
		/// </summary>
		internal MissingFileFieldFault(int fieldId) { FieldId = fieldId; }
		internal MissingFileFieldFault(string fieldName) { FieldName = fieldName; }
	}

	[DataContract(Namespace="http://services.kcura.com/Relativity.SDK/03/2012")]
	public class NoOverwriteFault {
		[DataMember(IsRequired=true)]
		public int CurrentFieldValue;

		public NoOverwriteFault(int curVal) { CurrentFieldValue = curVal; }
	}

	[DataContract(Namespace="http://services.kcura.com/Relativity.SDK/03/2012")]
	public class OperationInProgressFault {
		[DataMember(IsRequired=true)]
		public int ObjectArtifactId;
		[DataMember(IsRequired=true)]
		public int WorkspaceId;

		/// <summary>
		/// The first argument is the workspace and the second the object, which is the reverse of
		/// the field order above.
		/// </summary>
		public OperationInProgressFault(int wkspaceId, int objArtId) { ObjectArtifactId = objArtId; WorkspaceId = wkspaceId; }
	}

	/// <summary>
	/// Value is typed as object, so the serializer accepts only these runtime types, the primitives
	/// and the other data contracts here. A new kind of value needs its own entry in this list.
	/// </summary>
	[KnownType(typeof(List<string>))]
	[KnownType(typeof(List<int>))]
	[KnownType(typeof(List<Choice>))]
	[KnownType(typeof(Choice))]
	[KnownType(typeof(List<DynamicObjectType>))]
	[KnownType(typeof(User))]
	[KnownType(typeof(MultiChoiceUpdateValue))]
	[KnownType(typeof(MultiUpdateValue))]
	[KnownType(typeof(List<object>))]
	[KnownType(typeof(FieldType))]
	[KnownType(typeof(FileValue))]
	[KnownType(typeof(ImportBehavior))]
	[KnownType(typeof(byte[]))]
	[KnownType(typeof(List<Guid>))]
	[KnownType(typeof(WorkspaceGroupID))]
	[KnownType(typeof(List<WorkspaceGroupID>))]
	[KnownType(typeof(WorkspaceUserID))]
	[KnownType(typeof(List<WorkspaceUserID>))]
	[KnownType(typeof(XmlContainer))]
	[KnownType(typeof(KeyboardShortcut))]
	[KnownType(typeof(List<RelativityApplication>))]
	[KnownType(typeof(RelativityApplication))]
	[DataContract(Namespace="http://services.kcura.com/Relativity.SDK/03/2012")]
	public class Field {
		private int _artifactID;
		private List<Guid> _artifactGuids;
		private string _name;
		private FieldCategory _fieldCategory;
		private FieldType _fieldType;
		private object _value;

		/// <summary>
		/// Most constructors that take no GUIDs set ArtifactGuids to an empty list. The GUID-based
		/// ones leave ArtifactID at 0. The overloads without category and type leave FieldCategory
		/// and FieldType at their enum defaults.
		/// </summary>
		public Field(int artifactID, string name, object value) {
			ArtifactID = artifactID;
			Name = name;
			Value = value;
			ArtifactGuids = new List<Guid>();
		}

		public Field(int artifactID, string name, object value, FieldCategory fieldCategory, FieldType fieldType) {
			ArtifactID = artifactID;
			Name = name;
			Value = value;
			ArtifactGuids = new List<Guid>();
			FieldCategory = fieldCategory;
			FieldType = fieldType;
		}

		/// <summary>
		/// The caller's list is stored by reference, not copied, so later changes to it show up in
		/// this Field. A null list stays null.
		/// </summary>
		public Field(List<Guid> artifactGuids, string name, object value) {
			ArtifactGuids = artifactGuids;
			Name = name;
			Value = value;
		}

		public Field(List<Guid> artifactGuids, string name, object value, FieldCategory fieldCategory, FieldType fieldType) {
			ArtifactGuids = artifactGuids;
			Name = name;
			Value = value;
			FieldCategory = fieldCategory;
			FieldType = fieldType;
		}

		/// <summary>
		/// Wraps the single GUID in a new one-element list.
		/// </summary>
		public Field(Guid artifactGuid, string name, object value) {
			ArtifactGuids = new List<Guid>() {artifactGuid};
			Name = name;
			Value = value;
		}
		
		public Field(Guid artifactGuid, string name, object value, FieldCategory fieldCategory, FieldType fieldType) {
			ArtifactGuids = new List<Guid>() {artifactGuid};
			Name = name;
			Value = value;
			FieldCategory = fieldCategory;
			FieldType = fieldType;
		}

		public Field(int artifactID, string name) {
			ArtifactID = artifactID;
			Name = name;
			ArtifactGuids = new List<Guid>();
		}

		public Field(int artifactID, string name, FieldCategory fieldCategory, FieldType fieldType) {
			ArtifactID = artifactID;
			Name = name;
			ArtifactGuids = new List<Guid>();
			FieldCategory = fieldCategory;
			FieldType = fieldType;
		}
		/// <summary>
		/// Assigns the backing fields directly, which has the same effect as the properties since
		/// their setters only store the value. Name stays null.
		/// </summary>
		public Field(int artifactID, object value, FieldCategory fieldCategory, FieldType fieldType) {
			_artifactID = artifactID;
			_value = value;
			ArtifactGuids = new List<Guid>();
			FieldCategory = fieldCategory;
			FieldType = fieldType;
		}

		public Field(int artifactID, object value) {
			_artifactID = artifactID;
			_value = value;
			ArtifactGuids = new List<Guid>();
		}

		public Field(string name, object value) {
			_name = name;
			_value = value;
			ArtifactGuids = new List<Guid>();
		}

		public Field(string name, object value, FieldCategory fieldCategory, FieldType fieldType) {
			_name = name;
			_value = value;
			ArtifactGuids = new List<Guid>();
			FieldCategory = fieldCategory;
			FieldType = fieldType;
		}

		/// <summary>
		/// Unlike the int and name overloads, ArtifactGuids is not replaced by an empty list here;
		/// it is exactly the list passed in.
		/// </summary>
		public Field(List<Guid> artifactGuids, object value) {
			_artifactGuids = artifactGuids;
			_value = value;
		}

		public Field(List<Guid> artifactGuids, object value, FieldCategory fieldCategory, FieldType fieldType) {
			_artifactGuids = artifactGuids;
			_value = value;
			FieldCategory = fieldCategory;
			FieldType = fieldType;
		}

		public Field(Guid artifactGuid, object value, FieldCategory fieldCategory, FieldType fieldType) {
			_artifactGuids = new List<Guid>() {artifactGuid};
			_value = value;
			FieldCategory = fieldCategory;
			FieldType = fieldType;
		}
		public Field(Guid artifactGuid, object value) {
			_artifactGuids = new List<Guid>() {artifactGuid};
			_value = value;
		}

		public Field(int artifactID) {
			_artifactID = artifactID;
			ArtifactGuids = new List<Guid>();
		}

		public Field(int artifactID, FieldCategory fieldCategory, FieldType fieldType) {
			_artifactID = artifactID;
			ArtifactGuids = new List<Guid>();
			FieldCategory = fieldCategory;
			FieldType = fieldType;
		}

		public Field(List<Guid> artifactGuids) {
			_artifactGuids = artifactGuids;
		}
		public Field(List<Guid> artifactGuids, FieldCategory fieldCategory, FieldType fieldType) {
			_artifactGuids = artifactGuids;
			FieldCategory = fieldCategory;
			FieldType = fieldType;
		}

		public Field(Guid artifactGuid) {
			_artifactGuids = new List<Guid>() {artifactGuid};
		}

		public Field(Guid artifactGuid, FieldCategory fieldCategory, FieldType fieldType) {
			_artifactGuids = new List<Guid>() {artifactGuid};
			FieldCategory = fieldCategory;
			FieldType = fieldType;
		}

		public Field(string name) {
			_name = name;
			ArtifactGuids = new List<Guid>();
		}

		public Field(string name, FieldCategory fieldCategory, FieldType fieldType) {
			_name = name;
			ArtifactGuids = new List<Guid>();
			FieldCategory = fieldCategory;
			FieldType = fieldType;
		}

		/// <summary>
		/// Deserialization does not call this constructor, so ArtifactGuids after a read holds only
		/// what the message supplied.
		/// </summary>
		public Field() {
			ArtifactGuids = new List<Guid>();
		}

		/// <summary>
		/// A null value prints "NULL". A byte array is decoded as UTF-16. Any other sequence except
		/// a string is flattened by wrapping each element in a temporary Field, so {1, null, "a"}
		/// prints "1,NULL,a" and nested lists are also comma-joined. Everything else uses the
		/// value's own ToString.
		/// </summary>
		public override string ToString() {
			try {
				if(Value == null)
					return "NULL";
				else if(Value is byte[])
					return (new UnicodeEncoding()).GetString((byte[])Value);
				else if(Value is System.Collections.IEnumerable && !(Value is string))
					return string.Join(",", ((System.Collections.IEnumerable)Value).Cast<object>().Select(o => new Field(0, o).ToString()).ToArray());
				else
					return Value.ToString();
			} catch {
				// Reached when decoding or enumeration throws, and falls back to the value's plain
				// ToString.
				return Value.ToString();
			}
		}

		[DataMember(IsRequired=true)]
		public string Name {
			get { return _name; }
			set { _name = value; }
		}

		[DataMember(IsRequired=true)]
		public object Value {
			get { return _value; }
			set { _value = value; }
		}
		
		[DataMember(IsRequired=true)]
		public int ArtifactID {
			get { return _artifactID; }
			set { _artifactID = value; }
		}

		[DataMember(IsRequired=true)]
		public List<Guid> ArtifactGuids {
			get {return _artifactGuids;}
			set {_artifactGuids = value;}
		}

		[DataMember(IsRequired=true)]
		public FieldCategory FieldCategory {
			get { return _fieldCategory; }
			set { _fieldCategory = value; }
		}

		[DataMember(IsRequired=true)]
		public FieldType FieldType {
			get { return _fieldType; }
			set { _fieldType = value; }
		}

		//wildcard values
		public static List<Field> AllFields { get { return new List<Field>{ new Field("*")}; } }
		public static List<Field> NoFields { get { return new List<Field>{ new Field("*NOFIELDS*")}; } }
		public static List<Field> SelectedFields { get { return new List<Field>{ new Field("*SELECTEDFIELDS*")}; } }
	}

	[DataContract(Namespace="http://services.kcura.com/Relativity.SDK/03/2012")]
	public class FileMetadata {
		/// <summary>
		/// Order fixes the element order on the wire: FileSize first, then FileName.
		/// </summary>
		[DataMember(IsRequired=true,Order=1)]
		public long FileSize;
		[DataMember(IsRequired=true,Order=2)]
		public string FileName;
	}

	[DataContract(Namespace="http://services.kcura.com/Relativity.SDK/03/2012")]
	public class FileObject {
		[DataMember(IsRequired=true,Order=1)]
		public long FileId;
		[DataMember(IsRequired=true,Order=2)]
		public string FileName;
		/// <summary>
		/// This shares Order 1 with FileId. Within the same Order the serializer sorts members by
		/// name, so the wire order is FileFieldArtifactId, then FileId, then FileName.
		/// </summary>
		[DataMember(IsRequired=true,Order=1)]
		public long FileFieldArtifactId;
	}

	[DataContract(Namespace="http://services.kcura.com/Relativity.SDK/03/2012")]
	public class FileRequest {
		[DataMember(IsRequired=true)]
		public string Token;
		[DataMember(IsRequired=true)]
		public TargetField Target;
		/// <summary>
		/// Nullable, so a request built by the constructor below sends no chunk size until the
		/// caller sets one.
		/// </summary>
		[DataMember(IsRequired=true)]
		public long? ChunkSize;
		[DataMember(IsRequired=true)]
		public string FileToken;

		/// <summary>
		/// Copies the token and workspace id from the options; apiOptions must not be null. Only
		/// WorkspaceId is set on the target, and ChunkSize and FileToken stay null for the caller
		/// to fill in.
		/// </summary>
		public FileRequest(APIOptions apiOptions) {
			Token = apiOptions.Token;
			Target = new TargetField() {
				WorkspaceId = apiOptions.WorkspaceID
			};
		}
	}
}
