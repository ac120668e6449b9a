using UnityEngine;

public sealed class Ball : Neuron
{
	public static bool simulateWhileGenerating;

	private static float z;

	private bool rolling;

	public static float GetZ()
	{
		return z;
	}

	protected override void OnRefresh()
	{
		z = 0f;
	}

	protected override void OnStartRun(Run run)
	{
		rolling = true;
	}

	protected override void OnEndRun()
	{
		rolling = false;
	}

	protected override void OnContinue()
	{
		// Backs off half the space between walls, so the player can turn the tower before the ball
		// comes back.
		z -= Parameters.INTER_WALL_SPACE * 0.5f;
	}

	protected override void OnWallBroken()
	{
		PointsDisplay.Get().SetText("+1");
	}

	protected override void OnColorChanged(Color color)
	{
		GetComponent<MeshRenderer>().material.color = color;
	}

	private void Update()
	{
		if (!rolling) return;

		float nextZ = z + Parameters.BALL_SPEED * Time.deltaTime;
		// A hit keeps the ball short of the wall.
		if (Helix.Collides(nextZ))
		{
			Neuron.EndRun();
			return;
		}
		z = nextZ;
		if (z >= FinishLine.GetDistance()) Neuron.EndRun();
	}
}
