// App mode reported by Constants.CurrPlayMode.
public enum AppMode
{
	APP_MON
}
