using System.Collections.Generic;
using UnityEngine;

public sealed class Wall : Recyclable<Wall>
{
	public enum CollisionType
	{
		None,
		WrongColor,
		RightColor,
		Passed
	}

	private static readonly List<Wall> living = new List<Wall>();

	private Color[] colors;
	private Color color;
	private bool isSpinner;

	public static void KillAll()
	{
		foreach (Wall wall in living.ToArray())
		{
			wall.Kill();
		}
	}

	protected override void OnEnabled()
	{
		living.Add(this);
	}

	protected override void OnDisabled()
	{
		living.Remove(this);
		// A pooled wall is no part of the tower.
		transform.SetParent(null);
	}

	public void SetZ(float z)
	{
		transform.localPosition = new Vector3(0f, 0f, z);
	}

	// Null colors make a color-change wall. A chained wall is left at 0 for Chain to turn.
	public float Populate(Color[] colors, Color color, bool isSpinner, bool chained)
	{
		this.colors = colors;
		this.color = color;
		this.isSpinner = isSpinner;

		float angle = chained ? 0f : Random.value * 360f;
		Chain(angle, 0);
		return angle;
	}

	public void Chain(float angle, int index)
	{
		transform.eulerAngles = new Vector3(0f, 0f, angle);
	}

	private void Update()
	{
		if (isSpinner) Chain(transform.eulerAngles.z + Parameters.SPINNER_SPEED * Time.deltaTime, 0);
	}

	/// <summary>
	/// The ball meets the ring at the world angle 0, and segment i starts i × 360 / n degrees past
	/// the wall's turn. A spinner's blade fills the first half of its segment.
	/// </summary>
	public CollisionType Collides(float z)
	{
		if (z < transform.localPosition.z) return CollisionType.None;

		if (colors == null)
		{
			Neuron.ColorChanged(color);
			return CollisionType.Passed;
		}

		float segment = (360f - transform.eulerAngles.z) % 360f / (360f / colors.Length);
		int index = Mathf.FloorToInt(segment);
		if (isSpinner) return segment - index < 0.5f ? CollisionType.WrongColor : CollisionType.Passed;
		return colors[index] == color ? CollisionType.RightColor : CollisionType.WrongColor;
	}
}
