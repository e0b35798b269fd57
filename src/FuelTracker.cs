/*
 * Keeps an edge indicator pointing at a target that is off screen. When the target projects inside
 * the screen, the sprite is pushed back 1000 units on z. Otherwise the screen position, negated if
 * the target is behind the camera, is taken relative to the screen center and projected onto a
 * 300-by-300 box. The sprite is then rotated to the direction's angle.
 */
using UnityEngine;

public class FuelTracker : MonoBehaviour
{
	public Transform obj;

	public tk2dSprite sprite;

	public tk2dCamera spriteCam;

	private void Update()
	{
		Vector3 screenPos = Camera.main.WorldToScreenPoint(obj.position);
		Vector3 screenCenter = new Vector3(Screen.width, Screen.height, 0f) / 2f;
		Vector3 bounds = new Vector3(150f, 150f, 0f);
		if (screenPos.x < Screen.width && screenPos.y < Screen.height && screenPos.x > 0f && screenPos.y > 0f)
		{
			sprite.transform.localPosition = new Vector3(0f, 0f, 1000f);
			return;
		}
		// Points behind the camera have negative z; their projection is negated before centering.
		if (screenPos.z < 0f)
		{
			screenPos *= -1f;
		}
		screenPos -= screenCenter;
		float slope = screenPos.y / screenPos.x;
		float angle = Mathf.Atan2(screenPos.y, screenPos.x);
		float cos = Mathf.Cos(angle);
		float sin = Mathf.Sin(angle);
		// Points in the upper half-plane go to the top edge (y 150) and the rest to the bottom,
		// along the slope line. For example, direction (300, 100) has slope 1/3 and gives x 450,
		// which the next check clamps to (150, 50) on the right edge.
		Vector3 indicatorPos = ((cos > 0f && slope > 0f) || (sin > 0f && slope < 0f)) ? new Vector3(bounds.y / slope, bounds.y, 0f) : new Vector3(-bounds.y / slope, -bounds.y, 0f);
		if (indicatorPos.x > bounds.x)
		{
			indicatorPos = new Vector3(bounds.x, bounds.x * slope, 0f);
		}
		else if (indicatorPos.x < -bounds.x)
		{
			indicatorPos = new Vector3(-bounds.x, -bounds.x * slope, 0f);
		}
		sprite.transform.localPosition = indicatorPos;
		sprite.transform.localRotation = Quaternion.Euler(0f, 0f, angle * Mathf.Rad2Deg);
	}
}
