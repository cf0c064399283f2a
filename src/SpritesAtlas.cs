using UnityEngine;

/// <summary>
/// The sprites that are picked by name at run time, such as SpriteFrame's numbered frames.
/// </summary>
public class SpritesAtlas : MonoBehaviour
{
    public Sprite[] sprites;

    /// <summary>
    /// Null when no sprite has that name.
    /// </summary>
    public Sprite GetSprite(string name)
    {
        for (int i = 0; i < sprites.Length; i++)
        {
            if (sprites[i].name == name)
            {
                return sprites[i];
            }
        }
        return null;
    }
}
