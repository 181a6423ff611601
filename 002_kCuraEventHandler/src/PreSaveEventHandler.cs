/*
 * Abstract pre-save handler; subclasses implement Execute and RequiredFields and read the page,
 * user and artifact context that EventHandlerBase stores.
 */
namespace kCura.EventHandler
{
	using System;
	[System.Serializable]
	abstract public class PreSaveEventHandler : kCura.EventHandler.EventHandlerBase, IRequiredFields, IExecutable
	{

		#region Members
		private DatabaseConnection _databaseConnection;
		private DatabaseConnection _masterDatabaseConnection;
		#endregion

		public abstract Response Execute();
		abstract public FieldCollection RequiredFields { get; }
		#region Constructors

		#endregion
	}
}
