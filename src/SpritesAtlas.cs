using UnityEngine;

public class SpritesAtlas : MonoBehaviour
{
    public Sprite GetSprite(string name)
    {
        throw new System.NotImplementedException("issue 12 remaining components");
    }
}
