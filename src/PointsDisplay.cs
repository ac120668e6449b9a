/*
 * Pooled floating text: fetching it shows it, resets its colour to white and replays its
 * animation, and each late update keeps it at the ball's depth and returns it to the pool once the
 * animation stops.
 */
using UnityEngine;

public class PointsDisplay : Recyclable<PointsDisplay>
{
	private TextMesh text;
	private MeshRenderer meshRenderer;
	private Animation anim;

	protected override void Awake()
	{
		base.Awake();

		text = GetComponent<TextMesh>();
		meshRenderer = GetComponent<MeshRenderer>();
		anim = GetComponent<Animation>();
	}

	protected override void OnEnabled()
	{
		meshRenderer.enabled = true;
		text.color = Color.white;
		anim.Play();
	}

	protected override void OnDisabled()
	{
		meshRenderer.enabled = false;
	}

	public void SetText(string text)
	{
		this.text.text = text;
	}

	private void LateUpdate()
	{
		transform.position = new Vector3(transform.position.x, transform.position.y, Ball.GetZ());

		if (!anim.isPlaying) Kill();
	}
}
