/*
 * A lazily created singleton that formats numbers for display.
 */
using System.Globalization;

public class MathHelper
{
    private static MathHelper instance = null;

    public static MathHelper Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new MathHelper();
            }
            return instance;
        }
    }

    /// <summary>
    /// Groups thousands with commas: 1234567 gives "1,234,567".
    /// </summary>
    public string Get888Comma888FormatString(int num)
    {
        // InvariantCulture keeps the comma separator whatever the device locale; "#,0" drops
        // decimals, shows 0 for zero and keeps the minus sign.
        return num.ToString("#,0", CultureInfo.InvariantCulture);
    }
}
