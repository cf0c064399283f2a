/// <summary>
/// One row of the ad unit id list (Json/AdsIdConfigure): os 0 android, plan 0 plan A, source
/// admob/facebook/unity, purpose hint_shop/hint_icon/game_start/game_result/game_exit/banner.
/// </summary>
[System.Serializable]
public class AdsIdItemConfigure
{
    public string adsId;
    public int os;
    public int plan;
    public string source;
    public string purpose;
}
