public enum TutorialState
{
    NONE,
    INIT,
    SHOWING,
    WAITING_ACT,
    DONE,
    RESET
}
