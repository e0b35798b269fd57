/*
 * At start, runs the text field through ArabicFixer with the tashkeel and Hindu-numeral options
 * and assigns the result to this object's GUIText.
 */
using ArabicSupport;
using UnityEngine;

public class FixGUITextCS : MonoBehaviour
{
	public string text;

	public bool tashkeel = true;

	public bool hinduNumbers = true;

	private void Start()
	{
		gameObject.guiText.text = ArabicFixer.Fix(text, tashkeel, hinduNumbers);
	}

	private void Update()
	{
	}
}
