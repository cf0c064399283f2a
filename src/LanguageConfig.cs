using System.Collections.Generic;

public class LanguageConfig
{
    /// <summary>
    /// Country name as the geoip answer gives it, to the language name stored under "Languages".
    /// </summary>
    public static Dictionary<string, string> suportLanDict = new Dictionary<string, string>()
    {
        { "United States", "English" },
        { "United Kingdom", "English" },
        { "Canada", "English" },
        { "Australia", "English" },
        { "New Zealand", "English" },
        { "Ireland", "English" },
        { "France", "French" },
        { "Monaco", "French" },
        { "Germany", "German" },
        { "Austria", "German" },
        { "Switzerland", "German" },
        { "Liechtenstein", "German" },
        { "Denmark", "Denmark" },
        { "Sweden", "Sweden" },
        { "Norway", "Norway" },
        { "Finland", "Finland" }
    };
}
