// Stand-in for the platform's query and batch service (ISetExecutor). Its operations are in the
// SetExecutorService.*.cs files, one per area.
using System.ServiceModel;
using Relativity.SDK.Services.Interfaces;

namespace ServicesServer
{
	[ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple, MaxItemsInObjectGraph = int.MaxValue)]
	public partial class SetExecutorService : ISetExecutor
	{
		private readonly Store _store;

		public SetExecutorService(Store store)
		{
			_store = store;
		}
	}
}
