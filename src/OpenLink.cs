using UnityEngine;

public class OpenLink : MonoBehaviour {

	public MainMenuManager mainmenu;
	public string linkTo = "http://itunes.com/apps/velsavia-inc.";
	public string androidLink = string.Empty;
	
	void GoToLink()
	{
#if UNITY_ANDROID
		linkTo = androidLink;
#endif
		Application.OpenURL(linkTo);
	}
	
	void RateUsLink()
	{
		GoToLink();
		
		if(!PlayerPrefs.HasKey("RateUs") && mainmenu != null)
		{
			mainmenu.GiveGold(5000);
		} 
		
		PlayerPrefs.SetInt("RateUs", 1); 
		
		if(mainmenu != null)
			mainmenu.HidePopup(mainmenu.rateusPopup);
	} 	
}
