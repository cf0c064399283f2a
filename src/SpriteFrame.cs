/*
 * Steps an Image through atlas sprites named by the name field plus a frame index, one frame every
 * deltaTime seconds while enabled, and shows offState when disabled.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class SpriteFrame : MonoBehaviour
{
    public string name;

    public int spritesNumber;

    public float deltaTime = 0.1f;
    /// <summary>
    /// Starting at -1 lets the first Update pass the interval check.
    /// </summary>
    private float lastTime = -1f;

    public bool enable = true;
    public Sprite offState;

    private int now;

    private Image img;

    public void setEnable(bool enable)
    {
        this.enable = enable;
        changeSprite();
    }

    // Start is called before the first frame update
    void Start()
    {
        img = this.gameObject.GetComponent<Image>();
        if (img == null)
        {
            return;
        }

        // Starting at -1 makes the first changeSprite show frame 0.
        now = -1;

        changeSprite();
    }

    void changeSprite()
    {
        if (enable)
        {
            if (img == null || UIManager.Instance.atlas == null)
            {
                return;
            }

            // With spritesNumber 3, now cycles 0, 1, 2, 0; zero spritesNumber throws
            // DivideByZeroException.
            now = (now + 1) % spritesNumber;
            img.sprite = UIManager.Instance.atlas.GetSprite(name + now);
        }
        else
        {
            if (img == null)
            {
                return;
            }

            img.sprite = offState;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (enable && Time.time - lastTime > deltaTime)
        {
            changeSprite();
            lastTime = Time.time;
        }
    }
}
