/*
 * Adds a template-based workspace creation call on top of the generic workspace repository. It
 * reaches the concrete client through reflection and returns its ProcessOperationResult.
 */
using System.Reflection;
using System.Runtime.ExceptionServices;
using kCura.Relativity.Client.DTOs;

namespace kCura.Relativity.Client.Repositories
{
	public class WorkspaceRepository : GenericRepository<Workspace>
	{
		internal WorkspaceRepository(IRSAPIClient artifactManager) : base(artifactManager)
		{
			
		}

		/// <summary>
		/// Dynamic Invocation because CreateAsync is only implemented for RSAPIClient.
		/// The ProxyClient has no implementation, so interface call would return null.
		/// </summary>
		public ProcessOperationResult CreateAsync(int templateWorkspaceID, Workspace createDTO)
		{
			// Compares only the runtime type's simple name, so any other client type, including a
			// subclass, is refused with APIException.
			if (!ArtifactManager.GetType().Name.Equals("RSAPIClient"))
				throw new APIException(
					"CreateAsync Workspace is not supported through the ArtifactManagerProxy.  Please use the RSAPIClient.");

			// Explicit interface implementations are private instance methods under their
			// qualified name, hence NonPublic plus Instance.
			MethodInfo method = ArtifactManager.GetType().GetMethod("Relativity.SDK.Services.Interfaces.IWorkspaceManager.CreateAsync", BindingFlags.NonPublic | BindingFlags.Instance);
			ProcessOperationResult ret = null;
			try
			{
				ret = (ProcessOperationResult)method.Invoke(ArtifactManager, new object[] { templateWorkspaceID, createDTO });
			}
			catch (TargetInvocationException ex)
			{
				// Rethrows the inner exception with its original stack trace, so callers see the
				// client's error rather than the reflection wrapper.
				ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
			}
			
			return ret;
		}
	}
}
