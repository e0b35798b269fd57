/*
 * Shows text on the assigned tk2d mesh after ArabicFixer.Fix; skipped when no mesh is set.
 */
using UnityEngine;
using ArabicSupport;

public class ArabicDisplay : MonoBehaviour {

	public tk2dTextMesh ArabicText;
	public string ArabicString;
	
	public void ShowText(string displayText)
	{
		if(ArabicText)
		{
			ArabicText.text = ArabicFixer.Fix(displayText);
			ArabicText.Commit();
		}
	}
}
