/// <summary>
/// One band of AdsConfigure.gameResult.cdLevelList: from levelStart on, a result ad every interval
/// levels.
/// </summary>
[System.Serializable]
public class AdsCDLevelStruct
{
    public int levelStart;
    public int interval;
}
