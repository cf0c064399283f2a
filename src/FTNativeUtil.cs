public class FTNativeUtil
{
    /// <summary>
    /// The device language as the Java side reports it, e.g. "en".
    /// </summary>
    public static string GetNativeLanguageCode()
    {
        return LanguageBinding.GetCurrentLanguage();
    }
}
