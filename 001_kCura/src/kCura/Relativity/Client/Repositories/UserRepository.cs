/*
 * Binds GenericRepository to User and adds nothing beyond its constructor.
 */
namespace kCura.Relativity.Client.Repositories
{
	using DTOs;

	public class UserRepository : GenericRepository<User>
	{
		internal UserRepository(IRSAPIClient artifactManager) : base(artifactManager)
		{
			
		}
	}
}
