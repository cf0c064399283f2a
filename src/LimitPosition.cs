/*
 * Each LateUpdate clamps the object's world X and Y between minXAndY and maxXAndY, keeping its Z
 * unchanged.
 */
using UnityEngine;


/// <summary>
/// 限制移动范围
/// </summary>
public class LimitPosition : MonoBehaviour {

	/// <summary>
	/// X和Y位置的最大值
	/// </summary>
	public Vector2 maxXAndY;
	
	void LateUpdate()
	{
		var pos = transform.position;
		
		pos.x = Mathf.Clamp(pos.x, this.minXAndY.x, this.maxXAndY.x);
		pos.y = Mathf.Clamp(pos.y, this.minXAndY.y, this.maxXAndY.y);
		
		transform.position = new Vector3(pos.x, pos.y, transform.position.z);
	}

	public Vector2 minXAndY;
}
