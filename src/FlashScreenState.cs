// Views of the splash screen.
public enum FlashScreenState
{
	SPLASHSCREEN = 1
}
