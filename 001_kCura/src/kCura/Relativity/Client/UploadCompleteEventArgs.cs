namespace kCura.Relativity.Client
{	
	/// <summary>
	/// Event arguments for the <see cref="Relativity.Client.FileUploadManager.UploadComplete"/> event.
	/// </summary>
	public class UploadCompleteEventArgs
	{
		TargetField _targetField;
		
		/// <summary>
		/// Constructor for the <see cref="Relativity.Client.UploadCompleteEventArgs"/> class.
		/// </summary>
		/// <param name="targetField">The target field for the uploaded file.</param>
		internal UploadCompleteEventArgs(TargetField targetField)
		{			
			// Read-only to consumers; set once by this assembly.
			this._targetField = targetField;
		}	
	
		/// <summary>
		/// The target field for the uploaded file.
		/// </summary>
		public TargetField TargetField
		{
			get { return this._targetField; }
		}
	}
}
