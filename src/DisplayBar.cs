/*
 * Shows a level as a bar by enabling the first totalDisplay sprites and disabling the rest. For
 * example, 3 with five sprites lights sprites 0 to 2, and zero or a negative value hides them all.
 */
using UnityEngine;

public class DisplayBar : MonoBehaviour
{
	public tk2dSprite[] BarSprites;

	public void UpdateBar(int totalDisplay = 0)
	{
		for (int i = 0; i < BarSprites.Length; i++)
		{
			if (i < totalDisplay)
			{
				BarSprites[i].gameObject.renderer.enabled = true;
			}
			else
			{
				BarSprites[i].gameObject.renderer.enabled = false;
			}
		}
	}
}
