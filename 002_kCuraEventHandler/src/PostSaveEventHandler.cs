/*
 * Abstract post-save handler; subclasses implement Execute and RequiredFields and read the context
 * that EventHandlerBase stores.
 */
namespace kCura.EventHandler
{
	[System.Serializable]
	abstract public class PostSaveEventHandler : kCura.EventHandler.EventHandlerBase, IRequiredFields, IExecutable
	{

		#region Class Members
		private DatabaseConnection _databaseConnection;
		private DatabaseConnection _masterDatabaseConnection;

		#endregion

		public abstract Response Execute();
		abstract public FieldCollection RequiredFields { get; }
		#region Constructors

		#endregion
	}
}
