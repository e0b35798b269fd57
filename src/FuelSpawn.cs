/*
 * Moves a single fuel canister to a new spawn point each time it is collected. The running count
 * feeds missions and the per-stage best in PlayerPrefs. When maxCollectible is -1, the count also
 * decides how many of the leading spawn points can be chosen, widening from the easy range to the
 * medium range to all points. With any other cap, the canister respawns anywhere until the count
 * passes the cap; it is then parked far away and its tracker is hidden.
 */
using UnityEngine;

public class FuelSpawn : MonoBehaviour
{
	public Transform[] SpawnPoints;

	public FuelCollect FuelCanister;

	public tk2dSprite trackerSprite;

	/// <summary>
	/// -1 means unlimited respawns; any other value caps the number of respawns.
	/// </summary>
	public int maxCollectible = -1;

	public int easySpawnPoints = 10;

	public int mediumSpawnPoints = 20;

	public int easyTotal = 20;

	public int mediumTotal = 30;

	private int totalCollected;

	public tk2dTextMesh fuelText;

	private MissionsManager missions;

	private void Awake()
	{
		missions = GameObject.Find("_Missions").GetComponent<MissionsManager>();
	}

	private void OnEnable()
	{
		FuelCanister.FuelCollected += RespawnCanister;
	}

	private void OnDisable()
	{
		FuelCanister.FuelCollected -= RespawnCanister;
	}

	/// <summary>
	/// Falls back to all spawn points when the easy range exceeds the medium one or either exceeds
	/// the array. For example, easy 10 and medium 20 with only 15 points gives 15 for both.
	/// </summary>
	private void Start()
	{
		if (easySpawnPoints > mediumSpawnPoints)
		{
			easySpawnPoints = mediumSpawnPoints = SpawnPoints.Length;
		}
		if (easySpawnPoints > SpawnPoints.Length || mediumSpawnPoints > SpawnPoints.Length)
		{
			easySpawnPoints = mediumSpawnPoints = SpawnPoints.Length;
		}
	}

	private void RespawnCanister()
	{
		// Incremented first, so missions and records see the new total.
		totalCollected++;
		if (missions)
		{
			missions.CheckMissions(MissionActions.Collect, MissionGoals.Fuel, totalCollected);
		}
		if (PlayerPrefs.HasKey("SelectedStage"))
		{
			int maxFuel = 0;
			// The key is "StageMaxFuel" plus the stage number, so stage 2 uses "StageMaxFuel2".
			if (PlayerPrefs.HasKey("StageMaxFuel" + PlayerPrefs.GetInt("SelectedStage").ToString()))
			{
				maxFuel = PlayerPrefs.GetInt("StageMaxFuel" + PlayerPrefs.GetInt("SelectedStage").ToString());
			}
			else
			{
				PlayerPrefs.SetInt("StageMaxFuel" + PlayerPrefs.GetInt("SelectedStage").ToString(), 0);
				maxFuel = 0;
			}
			if (totalCollected > maxFuel)
			{
				PlayerPrefs.SetInt("StageMaxFuel" + PlayerPrefs.GetInt("SelectedStage").ToString(), totalCollected);
			}
			// The on-screen count is updated only when SelectedStage is stored.
			if (fuelText != null)
			{
				fuelText.text = totalCollected.ToString();
				fuelText.Commit();
			}
		}
		if (maxCollectible == -1)
		{
			int spawnCount;
			// With the defaults, collections 1 to 20 use the first 10 points, 21 to 50 use the
			// first 20, and later ones use all points.
			if (totalCollected <= easyTotal)
			{
				spawnCount = easySpawnPoints;
			}
			else if (totalCollected <= easyTotal + mediumTotal)
			{
				spawnCount = mediumSpawnPoints;
			}
			else
			{
				spawnCount = SpawnPoints.Length;
			}
			int selectSpawn = Random.Range(0, spawnCount);
			// If the pick is the current spot, adding a random offset from 1 to spawnCount-1
			// modulo spawnCount always gives a different index. For example, spawnCount 10, pick 4
			// and offset 7 give index 1.
			if (FuelCanister.gameObject.transform.position == SpawnPoints[selectSpawn].transform.position && spawnCount > 1)
			{
				selectSpawn = (selectSpawn + Random.Range(1, spawnCount)) % spawnCount;
			}
			FuelCanister.gameObject.transform.position = SpawnPoints[selectSpawn].transform.position;
		}
		else if (totalCollected <= maxCollectible)
		{
			// There is no repeat check here, so the canister can respawn where it already is.
			int selectSpawn = Random.Range(0, SpawnPoints.Length);
			FuelCanister.gameObject.transform.position = SpawnPoints[selectSpawn].transform.position;
		}
		else
		{
			// Past the cap, disabling the collider and moving the canister far off ends
			// collection.
			FuelCanister.collider.enabled = false;
			FuelCanister.transform.position = new Vector3(1024f, 0f, 0f);
			if (trackerSprite)
			{
				trackerSprite.renderer.enabled = false;
			}
		}
	}
}
