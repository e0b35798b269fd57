/*
 * Blinks the camera button sprite between its normal and glow frames, but only while the
 * CameraChanged preference has never been saved.
 */
using UnityEngine;
using System.Collections;

public class CameraButtonGlow : MonoBehaviour {
	
	tk2dSprite camButtonGlow;
	
	void Start () {
		if(!PlayerPrefs.HasKey("CameraChanged"))
		{
			camButtonGlow = gameObject.GetComponent<tk2dSprite>();
			StartCoroutine(DoGlow());
		}
	}
	
	IEnumerator DoGlow()
	{
		// Twenty toggles, one second apart, then the sprite ends on the normal frame.
		for(int i = 0; i < 20; i ++)
		{
			if(camButtonGlow)
			{
				// Any frame other than the normal one counts as glowing, so the next toggle
				// restores normal.
				if(camButtonGlow.spriteId == camButtonGlow.GetSpriteIdByName("Camera Button"))
				{
					camButtonGlow.spriteId = camButtonGlow.GetSpriteIdByName("Camera Button Glow");
					yield return new WaitForSeconds(1.0f);
				}
				else
				{
					camButtonGlow.spriteId = camButtonGlow.GetSpriteIdByName("Camera Button");
					yield return new WaitForSeconds(1.0f);
				}
			}
		}
		camButtonGlow.spriteId = camButtonGlow.GetSpriteIdByName("Camera Button");
	}
	
}
