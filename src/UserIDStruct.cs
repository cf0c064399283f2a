/// <summary>
/// The "data" object of the insertrow answer; tag is a JSON object of user properties.
/// </summary>
[System.Serializable]
public class UserIDStruct
{
    public string user_id;
    public int utype;
    public string tag;
}
