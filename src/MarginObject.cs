/*
 * Once, at startup, moves the object to fixed distances from the chosen screen edges, using
 * UICamera's width and height values as the edge coordinates.
 */
using UnityEngine;

/// <summary>
/// 像素离边界的距离
/// </summary>
public class MarginObject : MonoBehaviour
{
    public bool isMarginLeft;

    public bool isMarginRight;

    public bool isMarginTop;

    public bool isMarginBottom;


    public float marginLeft;

    public float marginRight;

    public float marginTop;

    public float marginBottom;

    void Start()
    {

        // These are used as half extents around the origin: with 5 and marginLeft 1, X becomes -4.
        // When both horizontal flags are set, the right placement runs later and wins; bottom
        // likewise wins over top.
        float screenHalfWidth = UICamera.instance.GetWidth();
        float screenHalfHeight = UICamera.instance.GetHeight();

        if (this.isMarginLeft)
        {
            this.transform.position = new Vector3(-screenHalfWidth + this.marginLeft, transform.position.y, transform.position.z);
        }

        if (this.isMarginRight)
        {
            this.transform.position = new Vector3(screenHalfWidth - this.marginRight, transform.position.y, transform.position.z);
        }

        if (this.isMarginTop)
        {
            this.transform.position = new Vector3(transform.position.x, screenHalfHeight - this.marginTop, this.transform.position.z);
        }

        if (this.isMarginBottom)
        {
            this.transform.position = new Vector3(transform.position.x, -screenHalfHeight + this.marginBottom, this.transform.position.z);
        }
    }
}
