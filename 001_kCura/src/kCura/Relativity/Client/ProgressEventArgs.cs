namespace kCura.Relativity.Client
{
    using System;

	/// <summary>
	/// Event args used to wrap the Target file for an instance of the <see cref="FileDownloadManager.Progress"/> event.
	/// </summary>
	/// <seealso cref="EventArgs"/>
    public class ProgressEventArgs
    {
        long _bytes;
        int _percent;
        TargetField _targetField;
	
		/// <summary>
		/// Constructs the ProgressEventArgs object.
		/// </summary>
		/// <param name="percent">The percent of the file that has been downloaded.</param>
		/// <param name="targetField">The source file for the event args.</param>
		/// <param name="kBytesTransferred">The amount of bytes of the file that has been/now transferred.</param>
		/// <remarks>The targetField parameter should carry meta data relevant to the file being worked with.</remarks>
        internal ProgressEventArgs(int percent, TargetField targetField, long kBytesTransferred)
        {
            // The value is stored as given, in kilobytes according to the parameter name, though
            // the property doc speaks of bytes.
            this._bytes = kBytesTransferred;
            this._percent = percent;
            this._targetField = targetField;
            // Every event starts uncancelled; a handler sets this to true to stop the remaining
            // chunks.
            this.CancelTransfer = false;
        }

		/// <summary>
		/// Indicates (and can set) whether downloads of outstanding chunks should be halted.
		/// </summary>
		/// <remarks>If true is set and file transfer has not completed then the download or upload will cancel without being in an error state.</remarks>
        public bool CancelTransfer { get; set; }

		/// <summary>
		/// The amount of bytes in the download that have been completed.
		/// </summary>
		public long KBytesTransferred
		{
			get { return this._bytes; }
			internal set { this._bytes = value; }
		}
        
		/// <summary>
		/// The percent of the file that has been downloaded.
		/// </summary>
		public int PercentComplete
		{
			get { return this._percent; }
			internal set { this._percent = value; }
		}

		/// <summary>
		/// The source file for the event args.
		/// </summary>
		public TargetField TargetField
		{
			get { return _targetField; }
			internal set { _targetField = value; }			
		}        
    }
}
