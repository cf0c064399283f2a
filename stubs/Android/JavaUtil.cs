// Stands in for the Java classes java.util.Locale and java.util.Currency: the device currency is USD.
namespace java.util
{
    public class Locale
    {
        public static Locale getDefault()
        {
            return new Locale();
        }
    }

    public class Currency
    {
        public static Currency getInstance(object locale)
        {
            return new Currency();
        }

        public string getCurrencyCode()
        {
            return "USD";
        }
    }
}
