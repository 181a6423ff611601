// Runs one short example of each library: the client (001), event handlers (002) and the
// samples queue (005). See the README for the commands.
using System;

namespace Examples
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			switch (args.Length > 0 ? args[0] : null)
			{
				case "client":
					ClientExample.Run(new Uri(args[1]), args[2], args[3]);
					return 0;
				case "eventhandlers":
					EventHandlerExample.Run();
					return 0;
				case "samples":
					SamplesQueueExample.Run();
					return 0;
				default:
					Console.Error.WriteLine("usage: Examples.exe client <services URL> <user> <password> | eventhandlers | samples");
					return 2;
			}
		}
	}
}
