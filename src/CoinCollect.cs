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
		coinShape = ((Component)((Component)((Component)this).gameObject.transform.root).gameObject).GetComponent<CoinShape>();
		shapeRenderer = ((Component)this).gameObject.renderer;
		shapeCollider = ((Component)this).gameObject.collider;
		shapeAnimation = ((Component)this).gameObject.animation;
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
		if (((Component)other).gameObject.tag == "Car")
		{
			shapeCollider.enabled = false;
			if (CoinCollect.CoinCollected != null)
			{
				CoinCollect.CoinCollected();
			}
			if (Object.op_Implicit((Object)(object)coinShape))
			{
				coinShape.CoinTaken();
				((MonoBehaviour)this).Invoke("HideCoin", 1f);
				shapeAnimation.CrossFade("Coin Collect");
				if (Object.op_Implicit((Object)(object)((Component)this).audio))
				{
					((Component)this).audio.Play();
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
