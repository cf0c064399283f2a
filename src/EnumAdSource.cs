/// <summary>
/// Names the three ad networks; the members count from 0 in order.
/// </summary>
public enum EnumAdSource
{
    Admob,
    Facebook,
    Unity
}
