// Runs the game-server stand-in and the Player as the README does, and gives back what they print.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public sealed class Server : IDisposable
{
	readonly Process mProcess;
	readonly StringBuilder mOut = new StringBuilder ();
	public readonly string Url;

	public Server (params string[] extra)
	{
		int port = Run.FreePort ();
		Url = "http://127.0.0.1:" + port;
		mProcess = Run.Start ("stubs/GameServer", "GameServer.dll", "--port " + port + " --sfs-port " + Run.FreePort () + " " + string.Join (" ", extra));
		var ready = new ManualResetEventSlim ();
		mProcess.OutputDataReceived += (s, e) => {
			lock (mOut)
				mOut.AppendLine (e.Data);
			if (e.Data != null && e.Data.Contains ("listening"))
				ready.Set ();
		};
		mProcess.BeginOutputReadLine ();
		mProcess.BeginErrorReadLine ();
		if (!ready.Wait (TimeSpan.FromSeconds (30)))
			throw new Exception ("the game-server stand-in did not start: " + Output);
	}

	public string Output { get { lock (mOut) return mOut.ToString (); } }

	public void Dispose ()
	{
		try { mProcess.Kill (true); } catch (InvalidOperationException) { }
		mProcess.Dispose ();
	}
}

public static class Run
{
	static string Root {
		get {
			string dir = AppContext.BaseDirectory;
			while (!File.Exists (Path.Combine (dir, "GarsaVik.csproj")))
				dir = Path.GetDirectoryName (dir);
			return dir;
		}
	}

	public static int FreePort ()
	{
		var l = new TcpListener (IPAddress.Loopback, 0);
		l.Start ();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop ();
		return port;
	}

	public static string NewDataDir ()
	{
		string dir = Path.Combine (Path.GetTempPath (), "garsavik-test-" + Guid.NewGuid ().ToString ("N"));
		Directory.CreateDirectory (dir);
		return dir;
	}

	// Beside the tests' own output: the default layout, or a build's --artifacts-path layout.
	static string Bin (string project)
	{
		var own = new DirectoryInfo (AppContext.BaseDirectory.TrimEnd (Path.DirectorySeparatorChar));
		if (own.Parent.Name == "GarsaVik.Tests" && own.Parent.Parent.Name == "bin")
			return Path.Combine (own.Parent.Parent.FullName, Path.GetFileName (project), own.Name);
		return Path.Combine (Root, project, "bin", "Debug", "net10.0");
	}

	internal static Process Start (string project, string dll, string args)
	{
		string bin = Bin (project);
		var psi = new ProcessStartInfo ("dotnet", "\"" + Path.Combine (bin, dll) + "\" " + args) {
			RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
			UseShellExecute = false, WorkingDirectory = bin
		};
		return Process.Start (psi);
	}

	// Starts the Player against the server, types the lines into it and returns what it printed.
	public static string Player (Server server, string dataDir, params string[] lines)
	{
		using (Process p = Start ("Player", "Player.dll", "--server " + server.Url + " --data \"" + dataDir + "\"")) {
			var err = new StringBuilder ();
			p.ErrorDataReceived += (s, e) => { lock (err) err.AppendLine (e.Data); };
			p.BeginErrorReadLine ();
			foreach (string line in lines)
				p.StandardInput.WriteLine (line);
			p.StandardInput.Close ();
			string output = p.StandardOutput.ReadToEnd ();
			if (!p.WaitForExit (60000)) {
				p.Kill (true);
				throw new Exception ("the Player did not end: " + output);
			}
			return output;
		}
	}
}
