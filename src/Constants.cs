// Names shared by the game's scenes: the PlayerPrefs keys of the music and sound settings, the
// intro flag, and the mode that the menu picks before the game scene loads.
public class Constants
{
    public static bool SHOULD_SKIP;
    public const string MUSIC = "music";
    public const string SOUND = "sound";
    // "TimeAttackMode", "TargetMode" or "RandomMode".
    public static string CURRENT_MODE;
}
