/// <summary>
/// Pending shop fixes from the server's patchlist answer, and their report once claimed.
/// </summary>
public class ShopFixHelper
{
    private static ShopFixHelper instance = null;

    public static ShopFixHelper Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ShopFixHelper();
            }
            return instance;
        }
    }

    public void HandleFixInfo(string data)
    {
        throw new System.NotImplementedException("issue 8 Shop");
    }

    public void FinshFixRequest()
    {
        throw new System.NotImplementedException("issue 8 Shop");
    }
}
