/// <summary>
/// The member names are also the PlayerPrefs keys that mark a tutorial as done.
/// </summary>
public enum TutorialType
{
    NONE,
    WORD_1,
    WORD_2,
    HINT_RESET,
    BONOUS_WORD,
    DAILY_BEE,
    DAILY_STEP_LEFT,
    EXTRA_WORD,
    REMOVE_AD
}
