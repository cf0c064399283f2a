/// <summary>
/// Purchase report row, posted as JSON to wordcourse/buyreport.
/// </summary>
[System.Serializable]
public class BuyReportStruct
{
    /// <summary>
    /// JsonUtility uses these lowercase field names as the posted JSON keys, so renaming a field
    /// changes the report.
    /// </summary>
    public string userid;
    public string package_name;
    public string device_id;
    /// <summary>
    /// classify, buy and ads_plan are plain ints whose codes are chosen by the caller.
    /// </summary>
    public int classify;
    public string country;
    public string platform;
    public string version_code;
    public string model_type;
    public string appsflyer_id;
    public int ads_plan;
    public string language;
    public string qid;
    public int level;
    public int buy;
    public string sku_id;
    public int coin_before;
    public int coin_after;
}
