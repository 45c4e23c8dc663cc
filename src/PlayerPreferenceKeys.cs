/// <summary>
/// Holds const key strings for settings such as sound, player-name display, unlocked leagues,
/// install state and the two data-collection consent flags. Because they are const, their values
/// are copied into each caller at compile time.
/// </summary>
public class PlayerPreferenceKeys
{
	public const string SOUNDS_ENABLED = "ISSOUND";
	public const string PLAYERNAME_ISENABLE = "ISPLAYERNAME";
	public const string UNLOCKED_LEAGUES = "UnlocakedScreenLeagues";
	public const string UDID_EXTERNAL = "UDID_EXTERNAL";
	public const string IS_NEW_INSTALL = "isNewInstall";
    public const string FROM_HELP_AND_SUPPORT = "fromHelpSupport";
    // Device data collection settings
    public const string IsClickTrackingEnabled = "clickTracking";
    public const string IsDataCollectionEnabled = "dataCollection";
}
