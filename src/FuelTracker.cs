using UnityEngine;

public class FuelTracker : MonoBehaviour
{
	public Transform obj;

	public tk2dSprite sprite;

	public tk2dCamera spriteCam;

	private void Update()
	{
		Vector3 screenPos = Camera.main.WorldToScreenPoint(((Component)obj).transform.position);
		Vector3 screenCenter = new Vector3((float)Screen.width, (float)Screen.height, 0f) / 2f;
		Vector3 bounds = new Vector3(150f, 150f, 0f);
		if ((double)screenPos.x < (double)Screen.width && (double)screenPos.y < (double)Screen.height && (double)screenPos.x > 0.0 && (double)screenPos.y > 0.0)
		{
			((Component)sprite).transform.localPosition = new Vector3(0f, 0f, 1000f);
			return;
		}
		if ((double)screenPos.z < 0.0)
		{
			screenPos *= -1f;
		}
		screenPos -= screenCenter;
		float slope = screenPos.y / screenPos.x;
		float angle = Mathf.Atan2(screenPos.y, screenPos.x);
		float cos = Mathf.Cos(angle);
		float sin = Mathf.Sin(angle);
		Vector3 indicatorPos = Vector3.zero;
		indicatorPos = (((cos > 0f && slope > 0f) || (sin > 0f && slope < 0f)) ? new Vector3(bounds.y / slope, bounds.y, 0f) : new Vector3((0f - bounds.y) / slope, 0f - bounds.y, 0f));
		if ((double)indicatorPos.x > (double)bounds.x)
		{
			indicatorPos = new Vector3(bounds.x, bounds.x * slope, 0f);
		}
		else if ((double)indicatorPos.x < (double)(0f - bounds.x))
		{
			indicatorPos = new Vector3(0f - bounds.x, (0f - bounds.x) * slope, 0f);
		}
		((Component)sprite).transform.localPosition = indicatorPos;
		((Component)sprite).transform.localRotation = Quaternion.Euler(0f, 0f, angle * 57.29578f);
	}
}
