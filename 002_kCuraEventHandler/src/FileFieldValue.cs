/*
 * Represents a file field in one of two modes. For a newly posted file, Value is the file name and
 * Size its content length. For an existing file, Value is its nullable ID and Size is -1.
 * IsNewFile decides which getter returns data.
 */
namespace kCura.EventHandler
{
	using System;
	using System.Web;
	[Serializable]
	public class FileFieldValue : kCura.EventHandler.FieldValue
	{
		bool _isNewFile;
		int? _fileID;
		int _size;

		public int Size 
		{
			get {
				return _size;
			}
			set
			{
				_size = value;
			}
		}
		public bool IsNewFile
		{
			get
			{ 
				return _isNewFile;
			} 
			internal set
			{
				_isNewFile = value;
			}
		}
		/// <summary>
		/// Returns null for an existing file.
		/// </summary>
		public String GetFullyQualifiedFileName()
		{
			if (IsNewFile) {
				return Value.ToString();
			} else {
				return null;
			}
		}
		/// <summary>
		/// Returns null for a new file; for an existing one, Value is cast back to int?.
		/// </summary>
		public int? GetFileID()
		{
			int? returnValue = null;
			if (!IsNewFile) {
				return (int?)Value;
			} else {
				return returnValue;
			}
		}
		public FileFieldValue(HttpPostedFile file) : base(file.FileName)
		{
			_isNewFile = true;
			_size = -1;
			_size = file.ContentLength;
		}
		public FileFieldValue(int? fileID) : base(fileID)
		{
			_isNewFile = true;
			_size = -1;
			_isNewFile = false;
		}
		
	}
}
