using ArabicSupport;
using UnityEngine;

public class FixGUITextCS : MonoBehaviour
{
	public string text;

	public bool tashkeel = true;

	public bool hinduNumbers = true;

	private void Start()
	{
		((GUIText)((Component)this).gameObject.guiText).@text = ArabicFixer.Fix(this.@text, this.@tashkeel, this.@hinduNumbers);
	}

	private void Update()
	{
	}
}
