public class PopUpShopUI : BaseUI
{
    /// <summary>
    /// The product being bought, checked by GoogleZendatoIABManager when the purchase returns.
    /// </summary>
    public static string Buy_ProductID;

    public static int GetReward(string productId)
    {
        throw new System.NotImplementedException("issue 8 Shop");
    }

    public static int getLocalPrice(string productId)
    {
        throw new System.NotImplementedException("issue 8 Shop");
    }
}
