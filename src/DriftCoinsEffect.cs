/*
 * Plays a coin animation and drives the explode sprite's scale from tween callbacks; TweenComplete
 * shrinks the sprite to zero so it disappears.
 */
using System.Collections;
using UnityEngine;

public class DriftCoinsEffect : MonoBehaviour
{
	public Animation Coin;

	public tk2dSprite CoinExplode;

	public float ExplosionDuration = 1f;

	public float ExplosionMax = 1f;

	private void Awake()
	{
	}

	private void Start()
	{
	}

	public void CoinEffect()
	{
		if (Coin)
		{
			Coin.Play();
		}
	}

	/// <summary>
	/// The hash argument is ignored; only the tweened scale value is applied.
	/// </summary>
	public void SpriteTween(Vector3 val, Hashtable hash)
	{
		CoinExplode.scale = val;
	}

	public void TweenComplete()
	{
		CoinExplode.scale = Vector3.zero;
	}
}
