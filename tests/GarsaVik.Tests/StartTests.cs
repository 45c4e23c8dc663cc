/*
 * Runs the Player in a data directory against a Server and checks, from what the Player prints,
 * which level start-up routes to.
 */
using Xunit;

public class StartTests
{
	// The splash sends the version check and routes on its answer.
	[Fact]
	public void SplashGoesToHowToPlayOnFirstLaunchAndToLoginAfter ()
	{
		using (var server = new Server ()) {
			string data = Run.NewDataDir ();
			string first = Run.Player (server, data, "show");
			Assert.Contains ("level: Jalvabex_HTP_PRO", first);
			Assert.Contains ("/ringitgames-auth/auth/app/version", server.Output);
			// Same data directory again, so the first launch has left state behind, and this time
			// start-up skips how-to-play.
			string next = Run.Player (server, data, "show");
			Assert.Contains ("level: Jalvabex_Login", next);
		}
	}

	[Fact]
	public void VersionUpdateShowsTheUpdateAlert ()
	{
		// With this server flag the version check calls for an update, so the Player shows an
		// alert and remains on the splash.
		using (var server = new Server ("--version-update")) {
			string shown = Run.Player (server, Run.NewDataDir (), "show");
			Assert.Contains ("open alert", shown);
			Assert.Contains ("level: Jalvabex_SplashScreen", shown);
		}
	}
}
