/*
 * Groups one typed repository per object kind, all built on the same IRSAPIClient, so every
 * repository sends its calls through one shared client. Callers reach each repository through a
 * public getter. Only code in the same assembly can construct the group or replace one of its
 * repositories.
 */
namespace kCura.Relativity.Client.Repositories {
	public class RepositoryGroup {
		/// <summary>
		/// Builds all nineteen repositories up front from the one client it is given. Nothing here
		/// checks that client; it is passed as-is to each repository constructor.
		/// </summary>
		internal RepositoryGroup(IRSAPIClient artifactManager) {
			RDO = new RDORepository(artifactManager);
			Batch = new BatchRepository(artifactManager);
			BatchSet = new BatchSetRepository(artifactManager);
			Choice = new ChoiceRepository(artifactManager);
			Document = new DocumentRepository(artifactManager);
			RelativityApplication = new RelativityApplicationRepository(artifactManager);
			Tab = new TabRepository(artifactManager);
			User = new UserRepository(artifactManager);
			ObjectType = new ObjectTypeRepository(artifactManager);
			Group = new GroupRepository(artifactManager);
			Field = new FieldRepository(artifactManager);
			Folder = new FolderRepository(artifactManager);
			Client = new ClientRepository(artifactManager);
			Workspace = new WorkspaceRepository(artifactManager);
			View = new ViewRepository(artifactManager);
			Layout = new LayoutRepository(artifactManager);
			Error = new ErrorRepository(artifactManager);
			MarkupSet = new MarkupSetRepository(artifactManager);
			RelativityScript = new RelativityScriptRepository(artifactManager);
		}

		/// <summary>
		/// The setters are internal, so callers outside the assembly cannot swap a repository. Code
		/// inside the assembly can, and a replacement may be built on a different client than the
		/// rest of the group.
		/// </summary>
		public RDORepository RDO { get; internal set; }
		public BatchRepository Batch { get; internal set; }
		public BatchSetRepository BatchSet { get; internal set; }
		public ChoiceRepository Choice { get; internal set; }
		public DocumentRepository Document { get; internal set; }
		public FieldRepository Field { get; internal set; }
		public ObjectTypeRepository ObjectType { get; internal set; }
		public RelativityApplicationRepository RelativityApplication { get; internal set; }
		public TabRepository Tab { get; internal set; }
		public UserRepository User { get; internal set; }
		public GroupRepository Group { get; internal set; }
		public FolderRepository Folder { get; internal set; }
		public ClientRepository Client { get; internal set; }
		public WorkspaceRepository Workspace { get; internal set; }
		public ViewRepository View { get; internal set; }
		public LayoutRepository Layout { get; internal set; }
		public ErrorRepository Error { get; internal set; }
		public MarkupSetRepository MarkupSet { get; internal set; }
		public RelativityScriptRepository RelativityScript { get; internal set; }
	}
}
