/*
 * Holds a file path and its bytes as a serializable data contract with value equality: two
 * instances are equal when their runtime types, paths and byte contents all match.
 */
using System.Linq;
using System.Runtime.Serialization;

namespace kCura.Relativity.Client
{
	[DataContract(Namespace = ExternalExtensions.CURRENT_API_NS)]
	public class FileValue
	{
		private string _path = null;
		private byte[] _data = null;

		public FileValue(string path, byte[] data)
		{
			Path = path;
			Data = data;
		}

		public FileValue() {}

		[DataMember(IsRequired=true)]
		public string Path
		{
			get
			{
				return this._path;
			}

			set
			{
				this._path = value;
			}
		}

		[DataMember(IsRequired = true)]
		public byte[] Data
		{
			get
			{
				return this._data;
			}

			set
			{
				this._data = value;
			}
		}

		/// <summary>
		/// Built from the path, which equal instances share.
		/// </summary>
		public override int GetHashCode()
		{
			return this.Path == null ? 0 : this.Path.GetHashCode();
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			// Requires an exact runtime type match, so a subclass instance never equals a base
			// instance.
			if (!this.GetType().Equals(obj.GetType()))
			{
				return false;
			}

			var other = (FileValue)obj;
			// Bytes compare by content, so separate arrays {1,2} and {1,2} are equal; null data
			// equals only null data.
			return this.Path == other.Path && (this.Data == null && other.Data == null || this.Data != null && other.Data != null && this.Data.SequenceEqual(other.Data));
		}
	}
}
