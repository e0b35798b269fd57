/*
 * Mutes this object's audio while the Music preference is nonzero, rechecked each frame; a missing
 * key means unmuted.
 */
using UnityEngine;

public class Mute : MonoBehaviour {
	void Awake()
	{
		CheckMute();
	}
	void Update()
	{
		CheckMute();
	}
	
	void CheckMute()
	{
		int isMute = 0;
		if(PlayerPrefs.HasKey("Music"))
		{
			isMute = PlayerPrefs.GetInt("Music");
		}
		
		if(isMute == 0)
		{
			if(audio)
			audio.mute = false;
		}
		else
		{
			if(audio)
			audio.mute = true;
		}
	}
}
