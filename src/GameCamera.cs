using UnityEngine;

public sealed class GameCamera : Singleton<GameCamera>
{
	private float amplitude;
	private float frequency;
	private float start;
	private float duration;
	private float sway;

	public static void Shake(float amplitude, float frequency, float duration)
	{
		instance.amplitude = amplitude;
		instance.frequency = frequency;
		instance.start = Time.time;
		instance.duration = duration;
	}

	private void Update()
	{
		// Moves by the change of sway, so the camera rests where it was once the shake ends.
		float time = Time.time - start;
		float newSway = time < duration ? amplitude * Mathf.Sin(2f * Mathf.PI * frequency * time) : 0f;
		transform.localPosition += new Vector3(newSway - sway, 0f, 0f);
		sway = newSway;
	}
}
