/// <summary>
/// A promoted product of ShopConfig.activitiesA: ActivityDis is the discount fraction, PriceOri the
/// price before it.
/// </summary>
[System.Serializable]
public class ProductActivityInfo
{
    public string ProductID;
    public int ActivityCoinsNum;
    public float Price;
    public float PriceOri;
    public float ActivityDis;
}
