// Runs the game-server stand-in and the Player as the README does, and gives back what they print.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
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

	// What the Player left in its PlayerPrefs on that phone.
	public static JsonObject Prefs (string dataDir)
	{
		return JsonNode.Parse (File.ReadAllText (Path.Combine (dataDir, "PlayerPrefs.json"))).AsObject ();
	}

	// Beside the tests' own output: the default layout, or a build's --artifacts-path layout.
	internal static string Bin (string project)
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

	// Starts the Player against the server and types the steps into it: a string is a typed line; an Action is what
	// happens outside the phone (a server push, real time going by), done once the Player has printed every `show`
	// typed before it. Returns what the Player printed.
	public static string Player (Server server, string dataDir, params object[] steps)
	{
		using (Process p = Start ("Player", "Player.dll", "--server " + server.Url + " --data \"" + dataDir + "\"")) {
			var output = new StringBuilder ();
			Func<string> text = () => { lock (output) return output.ToString (); };
			p.OutputDataReceived += (s, e) => { lock (output) output.AppendLine (e.Data); };
			p.ErrorDataReceived += (s, e) => { };
			p.BeginOutputReadLine ();
			p.BeginErrorReadLine ();
			int shows = 0;
			foreach (object step in steps) {
				string line = step as string;
				if (line != null) {
					p.StandardInput.WriteLine (line);
					shows += line == "show" ? 1 : 0;
					continue;
				}
				for (DateTime until = DateTime.Now.AddSeconds (60); DateTime.Now < until && Shows (text ()).Length < shows; )
					Thread.Sleep (20);
				((Action)step) ();
			}
			p.StandardInput.Close ();
			if (!p.WaitForExit (120000)) {
				p.Kill (true);
				throw new Exception ("the Player did not end: " + text ());
			}
			p.WaitForExit ();
			return text ();
		}
	}

	// What each `show` printed, in order (the text after its "level: ").
	public static string[] Shows (string output)
	{
		return output.Split ("level: ").Skip (1).ToArray ();
	}

	public static int Count (string text, string part)
	{
		return Regex.Matches (text, Regex.Escape (part)).Count;
	}

	// The lines of the parts: each a line or an array of lines.
	public static string[] Lines (params object[] parts)
	{
		return parts.SelectMany (p => p as string[] ?? new [] { (string)p }).ToArray ();
	}

	// A first launch's how-to-play goes on to the login screen; a guest login of a new install lands on its Play-Now
	// game list, and back from there is the game lobby.
	public const string ToLogin = "tap HowToPlay.OnClickContinue";
	public const string Guest = "tap JalvabexLogin.OnClickGuest";
	public static readonly string[] Lobby = { ToLogin, Guest, "key Escape" };

	// Signs in from the start with a user name (or e-mail address) and password, then the lines.
	public static string[] SignIn (string user, string password, params string[] then)
	{
		return new [] { ToLogin, "type JalvabexLogin.userEmailTxt " + user, "type JalvabexLogin.userPasswordTxt " + password,
			"tap JalvabexLogin.OnClickSignupOrSignIn" }.Concat (then).ToArray ();
	}

	// An account made on the server stand-in as another phone's sign-up would (its e-mail address user@example.com
	// unless given).
	public static void Register (Server server, string user, string password, string email = null)
	{
		string body = "{\"username\":\"" + user + "\",\"useremail\":\"" + (email ?? user + "@example.com") + "\",\"credential\":[{\"type\":\"password\",\"value\":\"" + password + "\"}]}";
		using (var http = new HttpClient ())
			http.PostAsync (server.Url + "/ringitgames-auth/auth/register/iproaccount", new StringContent (body, Encoding.UTF8, "application/json")).Result.EnsureSuccessStatusCode ();
	}
}
