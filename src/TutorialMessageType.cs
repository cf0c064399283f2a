/// <summary>
/// Seven tutorial message kinds, numbered 0 to 6 in declaration order.
/// </summary>
public enum TutorialMessageType
{
    FINISH_A_WORD,
    USE_TUTORIAL_HINT,
    CLICK_SHUFFLE_BUTTON,
    OPERATER,
    CATCH_BEE,
    ADD_EXTRA_WORD,
    ADD_CLOSE
}
