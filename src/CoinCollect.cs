/*
 * A collectible coin that animates only while visible. When a collider tagged "Car" enters it, the
 * coin raises the static CoinCollected event, tells its root CoinShape that a coin was taken,
 * plays the collect animation and sound, and hides itself one second later.
 */
using UnityEngine;

public class CoinCollect : MonoBehaviour
{
	public delegate void CoinCollectedHandler();

	private CoinShape coinShape;

	private Renderer shapeRenderer;

	private Collider shapeCollider;

	private Animation shapeAnimation;

	public static event CoinCollectedHandler CoinCollected;

	private void Awake()
	{
		coinShape = transform.root.GetComponent<CoinShape>();
		shapeRenderer = gameObject.renderer;
		shapeCollider = gameObject.collider;
		shapeAnimation = gameObject.animation;
	}

	private void OnBecameVisible()
	{
		shapeAnimation.Play();
	}

	private void OnBecameInvisible()
	{
		shapeAnimation.Stop();
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Car")
		{
			// Disabling the collider first keeps a second trigger from counting the same coin
			// twice.
			shapeCollider.enabled = false;
			if (CoinCollected != null)
			{
				CoinCollected();
			}
			if (coinShape)
			{
				coinShape.CoinTaken();
				Invoke("HideCoin", 1f);
				shapeAnimation.CrossFade("Coin Collect");
				if (audio)
				{
					audio.Play();
				}
			}
		}
	}

	private void HideCoin()
	{
		shapeCollider.enabled = false;
		shapeRenderer.enabled = false;
		shapeAnimation.Stop();
	}
}
