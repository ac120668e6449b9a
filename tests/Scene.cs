/*
 * Builds, in its static constructor, the one scene all tests share, and offers helpers that play
 * frames, place the finger and find tower angles. Recorder is a neuron that logs taps, the last
 * color change and run ends.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The game keeps static state, so the tests run one at a time in one scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Recorder : Neuron
{
	public static readonly List<Recorder> tapped = new List<Recorder>();

	public Color lastColor;
	public int runsEnded;

	protected override void OnTap()
	{
		tapped.Add(this);
	}

	protected override void OnColorChanged(Color color)
	{
		lastColor = color;
	}

	protected override void OnEndRun()
	{
		runsEnded++;
	}
}

public static class Scene
{
	public static readonly Transform camera;
	public static readonly Transform tower;
	public static readonly Recorder events;

	static Scene()
	{
		new GameObject("Finger", typeof(Finger));
		camera = new GameObject("Camera", typeof(GameCamera)).transform;
		tower = new GameObject("Helix", typeof(Helix)).transform;
		new GameObject("Ball", typeof(MeshRenderer), typeof(Ball));
		events = new GameObject("Events", typeof(Recorder)).GetComponent<Recorder>();
	}

	// Lets the labels from before run out.
	public static void NewLevel()
	{
		Neuron.EndRun();
		Neuron.Refresh();
		Frames(61);
		// Zeroed last, because the EndRun above is counted too; 61 frames is just over one second.
		events.runsEnded = 0;
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			Time.Frame(1f / 60f);
		}
	}

	public static void Touch(bool touching, float x)
	{
		Input.touching = touching;
		// x runs from 0 to 1 across Screen.width.
		Input.mousePosition = new Vector3(x * Screen.width, 0f, 0f);
		Frames(1);
	}

	public static float Angle()
	{
		return tower.eulerAngles.z;
	}

	public static float Turn(Wall.CollisionType collision)
	{
		Wall first = tower.GetChild(0).GetComponent<Wall>();
		for (float angle = 0f; angle < 360f; angle++)
		{
			tower.eulerAngles = new Vector3(0f, 0f, angle);
			// Whole degrees are tried from 0 up; the first angle giving the outcome wins, and none
			// at all throws.
			if (first.Collides(7f) == collision) return angle;
		}
		throw new Xunit.Sdk.XunitException(collision.ToString());
	}
}
