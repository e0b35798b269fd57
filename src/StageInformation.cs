/*
 * Per-stage data: a purchase price and whether the stage is locked.
 */
using UnityEngine;

public class StageInformation : MonoBehaviour {
	
	public int StagePrice = 0;
	public bool StageLocked = true;
}
