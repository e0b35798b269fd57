// Stand-in for 2D Toolkit (tk2dTextMesh, tk2dSprite, tk2dButton, tk2dCamera): only what the game
// calls. Nothing is drawn; a text mesh "shows" its text by printing it on the console.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";

	public void Commit()
	{
		Debug.Log(name + ": " + text);
	}
}

public class tk2dSprite : MonoBehaviour
{
	// The names of the sprite collection, in id order, as the scene gives them.
	public string[] spriteNames = new string[0];
	public int spriteId;
	public Vector3 scale = new Vector3(1f, 1f, 1f);
	public Color color;

	public int GetSpriteIdByName(string name)
	{
		return System.Array.IndexOf(spriteNames, name);
	}
}

public class tk2dButton : MonoBehaviour
{
	public delegate void ButtonHandlerDelegate(tk2dButton source);

	public event ButtonHandlerDelegate ButtonDownEvent;

	public event ButtonHandlerDelegate ButtonUpEvent;

	// The player's finger goes down on the button, or comes up.
	public void Press(bool down)
	{
		ButtonHandlerDelegate handler = down ? ButtonDownEvent : ButtonUpEvent;
		if (handler != null)
		{
			handler(this);
		}
	}
}

public class tk2dCamera : MonoBehaviour { }
