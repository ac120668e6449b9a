using UnityEngine;

public sealed class GameCamera : Singleton<GameCamera>
{
	private Vector3 rest;
	private float amplitude;
	private float frequency;
	private float start;
	private float duration;
	private bool shaking;

	public static void Shake(float amplitude, float frequency, float duration)
	{
		// A shake during a shake keeps the first resting place.
		if (!instance.shaking) instance.rest = instance.transform.localPosition;
		instance.shaking = true;
		instance.amplitude = amplitude;
		instance.frequency = frequency;
		instance.start = Time.time;
		instance.duration = duration;
	}

	private void Update()
	{
		if (!shaking) return;

		float time = Time.time - start;
		shaking = time < duration;
		float sway = shaking ? amplitude * Mathf.Sin(2f * Mathf.PI * frequency * time) : 0f;
		transform.localPosition = rest + new Vector3(sway, 0f, 0f);
	}
}
