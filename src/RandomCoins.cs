/*
 * Spawns a randomly chosen coin-shape prefab at this object's position and links it back here.
 * When that shape's CoinShape reports all coins taken, a new random shape replaces it after 5
 * seconds.
 */
using UnityEngine;

public class RandomCoins : MonoBehaviour
{
	public GameObject[] coinShapes;

	private GameObject currentShape;

	private CoinShape CoinShapeScript;

	private void Awake()
	{
		int selectShape = Random.Range(0, coinShapes.Length);
		CreateShape(selectShape);
	}

	public void CoinsEnded()
	{
		Invoke("RecreateShape", 5f);
	}

	private void RecreateShape()
	{
		// The new random pick can repeat the shape just destroyed.
		Destroy(currentShape);
		int selectShape = Random.Range(0, coinShapes.Length);
		CreateShape(selectShape);
	}

	private void CreateShape(int selectShape)
	{
		currentShape = Instantiate(coinShapes[selectShape]) as GameObject;
		currentShape.transform.position = gameObject.transform.position;
		CoinShapeScript = currentShape.GetComponent<CoinShape>();
		// The prefab root must carry a CoinShape; this back-reference is how CoinsEnded reaches
		// the spawner.
		CoinShapeScript.randomCoins = this;
	}
}
