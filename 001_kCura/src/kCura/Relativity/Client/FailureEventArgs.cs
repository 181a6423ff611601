namespace kCura.Relativity.Client
{
    using System;

	/// <summary>
	/// Event args used to wrap the Target file for an instance of the <see cref="FileDownloadManager.Failure"/> event.
	/// </summary>
	/// <seealso cref="EventArgs"/>
    public class FailureEventArgs
    {
        /// <summary>
        /// Both values are fixed at construction and have no setters.
        /// </summary>
        private Exception _exception;
        TargetField _targetField;
		
		/// <summary>
		/// Constructs the FailureEventArgs object.
		/// </summary>
		/// <param name="exception">The exception that the event wraps.</param>
		/// <param name="targetField">The source file for the event args.</param>
		internal FailureEventArgs(Exception exception, TargetField targetField)
        {
            this._exception = exception;
            this._targetField = targetField;
        }

		/// <summary>
		/// The File that is associated with the Failure event.
		/// </summary>
		public TargetField TargetField
		{
			get { return _targetField; }			
		}
		
		/// <summary>
		/// The exception associated with the Failure event.
		/// </summary>
		public Exception Exception
		{
			get { return this._exception; }
		}
    }
}
