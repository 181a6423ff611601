namespace kCura.Relativity.Client
{	
	/// <summary>
	/// Event arguments for the ExportJob's Cancel event.
	/// </summary>
	public class CancelEventArgs
	{
		TargetField _targetField;
		
		internal CancelEventArgs(TargetField targetField)
		{	
			// The target field is stored by reference and cannot be replaced after construction.
			this._targetField = targetField;				
		}

		/// <summary>
		/// Gets the File associated with the cancelled event.
		/// </summary>
		public TargetField TargetField
		{
			get { return _targetField; }
		}
	}
}
