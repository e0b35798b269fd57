using ArabicSupport;
using UnityEngine;

public class Fix3dTextCS : MonoBehaviour
{
	public string text;

	public bool tashkeel = true;

	public bool hinduNumbers = true;

	private void Start()
	{
		((TextMesh)((Component)this).gameObject.GetComponent<TextMesh>()).@text = ArabicFixer.Fix(this.@text, this.@tashkeel, this.@hinduNumbers);
	}

	private void Update()
	{
	}
}
