// A plain stand-in for the game's servers: HTTP (auth, game, funds, purchase, logs) and SmartFox (TCP) on 127.0.0.1.
// Usage: GameServer --port 5080 [--sfs-port 5081] [--data world.json] [--logs-dir dir] [--version-update]
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			int port = 5080, sfsPort = 0;
			string data = Path.Combine(AppContext.BaseDirectory, "world.json");
			string logsDir = Path.Combine(Path.GetTempPath(), "GameServerLogs");
			bool versionUpdate = false;
			for (int i = 0; i < args.Length; i++)
			{
				switch (args[i])
				{
					case "--port": port = int.Parse(args[++i]); break;
					case "--sfs-port": sfsPort = int.Parse(args[++i]); break;
					case "--data": data = args[++i]; break;
					case "--logs-dir": logsDir = args[++i]; break;
					case "--version-update": versionUpdate = true; break;
					default: Console.Error.WriteLine("unknown argument " + args[i]); return 2;
				}
			}
			if (sfsPort == 0) sfsPort = port + 1;

			State state = new State(World.Load(data), sfsPort, versionUpdate);
			HttpSide http = new HttpSide(state, port, logsDir);
			http.Start();
			state.Sfs = new SfsSide(state, sfsPort);
			state.Sfs.Start();
			Console.WriteLine("GameServer listening on http://127.0.0.1:" + port + "/ sfs 127.0.0.1:" + sfsPort);

			// Runs until killed: SIGTERM or Ctrl+C end it.
			ManualResetEvent stop = new ManualResetEvent(false);
			using (PosixSignalRegistration term = PosixSignalRegistration.Create(PosixSignal.SIGTERM, c => { c.Cancel = true; stop.Set(); }))
			using (PosixSignalRegistration intr = PosixSignalRegistration.Create(PosixSignal.SIGINT, c => { c.Cancel = true; stop.Set(); }))
			{
				stop.WaitOne();
			}
			http.Stop();
			return 0;
		}
	}
}
