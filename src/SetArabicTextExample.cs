using ArabicSupport;
using UnityEngine;

public class SetArabicTextExample : MonoBehaviour
{
	public string text;

	private void Start()
	{
		((Component)this).gameObject.guiText.text = "This sentence (wrong display):\n" + text + "\n\nWill appear correctly as:\n" + ArabicFixer.Fix(this.@text, false, false);
	}

	private void Update()
	{
	}
}
