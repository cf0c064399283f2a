/// <summary>
/// Hooks of the iOS StoreKit plug-in. This build is for Android, where the store is
/// GoogleZendatoIABManager, so there is nothing to do at init or resume.
/// </summary>
public class StoreKitManager
{
    public static void _CallWhenGameInit()
    {
    }

    public static void _CallWhenGameResume()
    {
    }
}
