/*
 * At start, runs the text field through ArabicFixer with the tashkeel and Hindu-digit options and
 * writes the result into this object's TextMesh.
 */
using ArabicSupport;
using UnityEngine;

public class Fix3dTextCS : MonoBehaviour
{
	public string text;

	public bool tashkeel = true;

	public bool hinduNumbers = true;

	private void Start()
	{
		gameObject.GetComponent<TextMesh>().text = ArabicFixer.Fix(text, tashkeel, hinduNumbers);
	}

	private void Update()
	{
	}
}
