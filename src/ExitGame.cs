/*
 * Quits the application on the Escape key, which Unity also reports for the Android back button.
 */
using UnityEngine;

public class ExitGame : MonoBehaviour
{
	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
	}
}
