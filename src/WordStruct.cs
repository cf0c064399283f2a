/// <summary>
/// One answer of a level string: word&x&y&d (d 0 across, 1 down, 2 and 3 the reward word).
/// </summary>
[System.Serializable]
public class WordStruct
{
    public string word;
    public int x;
    public int y;
    public int d;
}
