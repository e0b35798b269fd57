/*
 * Holds a reference to a facebookMain component and has no behaviour of its own.
 */
using UnityEngine;

public class facebookMainListener : MonoBehaviour {
	
	public facebookMain facebookmain;
}
