using System;

namespace kCura.Relativity.Client
{
	/// <summary>
	/// Event args used to wrap the Source File for an instance of the <see cref="FileDownloadManager.DownloadComplete"/> event.
	/// </summary>
	/// <seealso cref="EventArgs"/>
	public class DownloadCompleteEventArgs
	{
		TargetField _targetField;
		/// <summary>
		/// Constructs the DownloadCompleteEventArgs object.
		/// </summary>
		/// <param name="targetField">The source file for the event args.</param>
		internal DownloadCompleteEventArgs(TargetField targetField)
		{
			// The event args expose the target field read-only; only this assembly can construct
			// them.
			this._targetField = targetField;
		}

		/// <summary>
		/// The File that is associated with the DownloadComplete event.
		/// </summary>
		public TargetField TargetField
		{
			get { return _targetField; }
		}
	}
}
