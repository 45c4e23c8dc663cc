// Sound setting values.
public enum SystemSound
{
	Mute,
	Unmute
}
