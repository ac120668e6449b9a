/*
 * Pooled star whose child sprite is sized and offset once on wake, then shown when fetched from
 * the pool and hidden when killed.
 */
using UnityEngine;

public class PerfectStar : Recyclable<PerfectStar>
{
	private SpriteRenderer spriteRenderer;

	protected override void Awake()
	{
		base.Awake();

		spriteRenderer = transform.GetChild(0).GetComponent<SpriteRenderer>();
		spriteRenderer.transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
		spriteRenderer.transform.localPosition = new Vector3(0, 0.725f, 0);
	}

	protected override void OnEnabled()
	{
		spriteRenderer.enabled = true;
	}

	protected override void OnDisabled()
	{
		spriteRenderer.enabled = false;
	}
}
