/// <summary>
/// One bee position of a daily level string: x&y.
/// </summary>
[System.Serializable]
public class WordPosition
{
    public int x;
    public int y;
}
