/// <summary>
/// The "data" object of a getnewconfig / getconf answer; content holds the config as a JSON string.
/// </summary>
[System.Serializable]
public class AdsHttpDataConfigure
{
    public string content;
}
