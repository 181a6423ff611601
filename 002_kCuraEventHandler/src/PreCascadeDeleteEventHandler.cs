/*
 * Abstract pre-cascade-delete handler; besides Execute and RequiredFields, subclasses implement
 * Commit and Rollback.
 */
namespace kCura.EventHandler
{
	using System.Diagnostics;
	[System.Serializable()]
	abstract public class PreCascadeDeleteEventHandler : kCura.EventHandler.EventHandlerBase, IRequiredFields, IExecutable
	{

		#region Class Members
		private DatabaseConnection _databaseConnection;
		private DatabaseConnection _masterDatabaseConnection;
		private string _TempTableNameWithParentArtifactsToDelete;
		/// <summary>
		/// Holds the name of a temporary table as a plain string set from outside; nothing here
		/// reads or checks it.
		/// </summary>
		public string TempTableNameWithParentArtifactsToDelete
		{
			[DebuggerNonUserCode()]
			get { return this._TempTableNameWithParentArtifactsToDelete; }
			[DebuggerNonUserCode()]
			set { this._TempTableNameWithParentArtifactsToDelete = value; }
		}
		#endregion

		abstract public void Commit();
		abstract public void Rollback();

		public abstract Response Execute();

		abstract public FieldCollection RequiredFields { get; }
		#region Constructors

		#endregion
	}
}
