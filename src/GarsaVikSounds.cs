/// <summary>
/// Maps short event keys to audio asset paths. Get returns an empty string for a null key, for an
/// unknown key and for ten of the fourteen listed keys, whose cases set nothing. Only PERIOD_END,
/// ACHIVEMENT, MAKE_YOUR_PICKS and COIN yield a path. Callers should treat an empty result as no
/// sound. The paths are private, so Get is the only way to reach them.
/// </summary>
public sealed class GarsaVikSounds
{
    // Key Audio
    public const string TIME_OUT            = "TOUT";
    public const string PENALTY             = "PEN";
    public const string TWO_MIN_WARNING     = "TWOMIN";
    public const string PERIOD_END          = "PE";
    public const string POINT_ATTEMPT       = "PAT";
    public const string PUNT_RETURN         = "PR";
    public const string KICK_RETURN         = "KR";
    public const string PERIOD_START        = "PS";
    public const string EVENT_START         = "ES";
    public const string MARKETING           = "MAR";
    public const string ACHIVEMENT          = "ACHV";
    public const string FREEZE              = "FRZ";
    public const string COIN                = "COIN";
    public const string MAKE_YOUR_PICKS     = "MYP";

    private const string AUDIO_MAKE_YOUR_PICKS  = "MakeYourPicks/vo_jalvabex_line_10";
    private const string AUDIO_END_OF_QUARTER   = "EndOfQuarterCrowdSound/sfx_jalvabex_end_of_quarter";
    private const string AUDIO_COIN             = "BuyChips/sfx_jalvabex_buy_chips";
    private const string AUDIO_INTRO            = "Achivement/sfx_jalvabex_intro_stings_01_horns_timpani_B_2";
    
    /// <summary>
    /// For example, Get("PE") returns the end-of-quarter path, while Get("TOUT") and Get("XYZ")
    /// both return "". Keys match by string value, and switch case labels must be constants, which
    /// is why the keys are const.
    /// </summary>
    public static string Get(string key)
    {
        string value = string.Empty;
        // A null key returns the empty result before the switch is reached.
        if (key == null)
            return value;
        switch (key)
        {
            case TIME_OUT:          break;              
            case PENALTY:           break;              
            case TWO_MIN_WARNING:   break;              
            case PERIOD_END:        value = AUDIO_END_OF_QUARTER; break;
            case POINT_ATTEMPT:     break;              
            case PUNT_RETURN:       break;              
            case KICK_RETURN:       break;              
            case PERIOD_START:      break;              
            case EVENT_START:       break;              
            case MARKETING:         break;              
            case ACHIVEMENT:        value = AUDIO_INTRO; break;
            case MAKE_YOUR_PICKS:   value = AUDIO_MAKE_YOUR_PICKS; break;             
            case FREEZE:            break;              
            case COIN:              value = AUDIO_COIN; break;              
        }
        return value;
    }
}
