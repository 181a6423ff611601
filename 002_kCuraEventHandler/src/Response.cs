/*
 * The result object an Execute method returns: a success flag, a message, an exception, a field
 * collection and post-execute actions. A new Response has Success false and every reference null,
 * so PostExecuteActions must be given a list before anything is added to it.
 */
namespace kCura.EventHandler
{
	using System;
	using System.Collections.Generic;
	[Serializable]
	public class Response
	{
		private String _message;
		private bool _success;
		private FieldCollection _fieldCollection;
		private Exception _exception;
		private List<PostExecuteAction.Base> _postExecuteActions;
		public Response()
		{
		}
		public String Message
		{
			get
			{
				return _message;
			}
			set
			{
				_message = value;
			}
		}
		public bool Success
		{
			get
			{
				return _success;
			}
			set
			{
				_success = value;
			}
		}
		public FieldCollection FieldCollection
		{
			get
			{
				return _fieldCollection;
			}
			set
			{
				_fieldCollection = value;
			}
		}
		public Exception Exception
		{
			get
			{
				return _exception;
			}
			set
			{
				_exception = value;
			}
		}
		public List<PostExecuteAction.Base> PostExecuteActions
		{
			get
			{
				return _postExecuteActions;
			}
			set
			{
				_postExecuteActions = value;
			}
		}
	}
}
