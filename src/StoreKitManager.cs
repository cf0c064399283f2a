public class StoreKitManager
{
    public static void _CallWhenGameInit()
    {
        throw new System.NotImplementedException("issue 3 Start");
    }

    public static void _CallWhenGameResume()
    {
        throw new System.NotImplementedException("issue 3 Start");
    }
}
