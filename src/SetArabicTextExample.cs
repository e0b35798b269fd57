/*
 * Shows in its GUIText the raw text next to the ArabicFixer result, without tashkeel or Hindu
 * digits, for comparison.
 */
using ArabicSupport;
using UnityEngine;

public class SetArabicTextExample : MonoBehaviour
{
	public string text;

	private void Start()
	{
		gameObject.guiText.text = "This sentence (wrong display):\n" + text + "\n\nWill appear correctly as:\n" + ArabicFixer.Fix(text, false, false);
	}

	private void Update()
	{
	}
}
