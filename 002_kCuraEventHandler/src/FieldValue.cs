/*
 * Wraps a field's value and reports whether it is empty. IsNull recomputes from the current Value
 * on every read, so a later assignment to Value is reflected. The constructor sets the same flag
 * through UpdateIsNullProperty.
 */
namespace kCura.EventHandler
{
	using System;
	using System.Collections.Generic;
	using Microsoft.VisualBasic.CompilerServices;
	[Serializable]
	public class FieldValue
	{
		private bool _isNull;
		/// <summary>
		/// An empty ChoiceCollection or List&lt;object&gt; counts as null. A list of another
		/// element type, such as List&lt;int&gt;, fails the is test and is null only when the
		/// reference itself is.
		/// </summary>
		public bool IsNull
		{
			get
			{
				try {
					if (Value is ChoiceCollection) {
						_isNull = ((ChoiceCollection)Value).Count == 0;
					} else if (Value is List<object>) {
						_isNull = ((List<object>)Value).Count == 0;
					} else {
						_isNull = Value == null;
					}
				} catch (System.Exception ex) {
					ProjectData.SetProjectError(ex);
					throw ex;
				}
				return _isNull;
			}
		}
		private void UpdateIsNullProperty(object value)
		{
			try {
				if (value is ChoiceCollection) {
					_isNull = ((ChoiceCollection)value).Count == 0;
				} else if (value is List<object>) {
					_isNull = ((List<object>)value).Count == 0;
				} else {
				   _isNull = value == null;
				}
			} catch (System.Exception ex) {
				ProjectData.SetProjectError(ex);
				throw ex;
			}
		}
		private object _value;
		public object Value
		{
			get { return _value; }
			set
			{
				_value = value;
			}
		}
		public FieldValue(object value)
		{
			_value = value;
			UpdateIsNullProperty(value);
		}
	}
}
