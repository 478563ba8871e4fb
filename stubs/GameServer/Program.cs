// A stand-in for the game's server: the console entry. Usage: GameServer [port]; the default port is the client's, from src/Resources/alpha.
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public static class Program
	{
		const int FallbackPort = 8301;

		public static int Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : ConfiguredPort();
			using (Server server = new Server(port).Start())
			{
				Console.WriteLine("game server stand-in listening on ws://127.0.0.1:" + server.Port + " (Ctrl-C stops it)");
				ManualResetEventSlim stop = new ManualResetEventSlim();
				Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
				stop.Wait();
			}
			return 0;
		}

		/// <summary>The port of the first ip_data entry of the client's config (Resources "alpha"), beside the build or in src/Resources.</summary>
		static int ConfiguredPort()
		{
			foreach (string folder in new[] { Path.Combine(AppContext.BaseDirectory, "Resources"), Path.Combine("src", "Resources") })
			{
				string file = Directory.Exists(folder) ? Directory.GetFiles(folder, "alpha*").FirstOrDefault() : null;
				if (file != null)
				{
					JToken port = JObject.Parse(File.ReadAllText(file)).SelectToken("ip_data[0].port");
					if (port != null)
					{
						return (int)port;
					}
				}
			}
			return FallbackPort;
		}
	}
}
