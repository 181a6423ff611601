/*
 * Abstract pre-delete handler; subclasses implement Execute, RequiredFields, Commit and Rollback
 * and read their context from EventHandlerBase.
 */
namespace kCura.EventHandler
{
	using System;
	[System.Serializable]
	abstract public class PreDeleteEventHandler : kCura.EventHandler.EventHandlerBase, IRequiredFields, IExecutable
	{

		#region Class Members

		private DatabaseConnection _databaseConnection;
		private DatabaseConnection _masterDatabaseConnection;

		#endregion

		abstract public void Commit();
		abstract public void Rollback();

		public abstract Response Execute();
		abstract public FieldCollection RequiredFields { get; }
		#region Constructors

		#endregion
	}
}
