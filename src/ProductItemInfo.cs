/// <summary>
/// A shop product of ShopConfig.productA/productB.
/// </summary>
[System.Serializable]
public class ProductItemInfo
{
    public string ProductID;
    public float Price;
}
