public enum TutorialState
{
    NONE,
    // A level's tutorial and the remove-ads tip set INIT and then ask for SHOWING, which
    // ChangeState accepts only from NONE or RESET: INIT is the state before any tutorial, as NONE.
    INIT = NONE,
    SHOWING,
    WAITING_ACT,
    DONE,
    RESET
}
