namespace kCura.Relativity.Client.DTOs
{
    using System.Linq;
    using System.Runtime.Serialization;

    /// <summary>
    /// An icon is equal to another icon when both have the same path and byte-for-byte equal data.
    /// </summary>
    public class RelationalFieldIcon
    {
        private string _path;
        private byte[] _data;

        public RelationalFieldIcon(string path, byte[] data)
            : this()
        {
            this.Path = path;
            this.Data = data;
        }

        public RelationalFieldIcon()
            : base()
        {
        }

        public override int GetHashCode()
        {
            // Built from the path, which equal icons share.
            return this.Path == null ? 0 : this.Path.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // Exact type match is required, so a subclass instance never equals a base instance.
            if (obj == null || !this.GetType().Equals(obj.GetType()))
            {
                return false;
            }
            RelationalFieldIcon other = (RelationalFieldIcon)obj;
            // Two null arrays are equal; a null array never equals a non-null one, even an empty
            // one.
            return this.Path == other.Path && ((this.Data == null && other.Data == null) || ((this.Data != null && other.Data != null) && (this.Data.SequenceEqual(other.Data))));
        }

        /// <summary>
        /// Gets or sets the path to the icon file.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Path
        {
            get { return _path; }
            set { _path = value; }
        }

        /// <summary>
        /// Gets or sets the data of an icon value.
        /// </summary>
        [DataMember(IsRequired = true)]
        public byte[] Data
        {
            get { return _data; }
            set { _data = value; }
        }
    }
}
