/*
 * Drives the game from the console: Main builds the scene, then turns each line of standard input
 * into a neuron event, a simulated drag or a run of frames played through Time.Frame. After each
 * accepted command it prints the tower's angle, the ball's depth and color and the last vibration.
 * Display, one more neuron, prints wall breaks, color changes and run ends as they are sent.
 */
using System;
using UnityEngine;

// Prints what the screen would show, as it happens.
public sealed class Display : Neuron
{
	private static void Show(string what)
	{
		Console.WriteLine($"  {what} at {Ball.GetZ():0.00}");
	}

	protected override void OnWallBroken()
	{
		Show("wall broken");
	}

	protected override void OnColorChanged(Color color)
	{
		Show("color changes to " + Program.ToHex(color));
	}

	protected override void OnEndRun()
	{
		Show("run ends");
	}
}

// Plays the engine's part: loads the scene and plays the moves read from standard input.
public static class Program
{
	public static void Main(string[] args)
	{
		// A seed that is not a number makes int.Parse throw before any object exists.
		if (args.Length > 0) UnityEngine.Random.InitState(int.Parse(args[0]));

		// The finger comes first, so its tap reaches the tower before the tower's update.
		new GameObject("Finger", typeof(Finger));
		new GameObject("Camera", typeof(GameCamera));
		Transform tower = new GameObject("Helix", typeof(Helix)).transform;
		// The ball's material is kept so its color can be printed; Ball sets that color on each
		// color change.
		Material ball = new GameObject("Ball", typeof(MeshRenderer), typeof(Ball)).GetComponent<MeshRenderer>().material;
		new GameObject("Display", typeof(Display));

		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] move = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// The bare words must match the whole line, while drag and wait accept extra spaces
			// between their parts.
			if (line == "refresh") Neuron.Refresh();
			else if (line == "play") Neuron.StartRun(new Run());
			else if (line == "continue") Neuron.Continue();
			else if (move.Length == 3 && move[0] == "drag" && float.TryParse(move[1], out float x1) && float.TryParse(move[2], out float x2)) Drag(x1, x2);
			else if (move.Length == 2 && move[0] == "wait" && int.TryParse(move[1], out int frames)) Frames(frames);
			else
			{
				Console.WriteLine($"? {line}: refresh, play, continue, drag X1 X2 (0 to 1) or wait N");
				continue;
			}
			Console.WriteLine($"tower at {tower.eulerAngles.z:0.0}°, ball at {Ball.GetZ():0.00} in {ToHex(ball.color)}, vibration: {Device.lastVibration?.ToString() ?? "none"}");
		}
	}

	public static string ToHex(Color color)
	{
		return $"{(int)(color.r * 255f + 0.5f):x2}{(int)(color.g * 255f + 0.5f):x2}{(int)(color.b * 255f + 0.5f):x2}";
	}

	private static void Drag(float x1, float x2)
	{
		Input.touching = true;
		for (int i = 0; i <= 5; i++)
		{
			// Six evenly spaced positions: drag 0.2 0.7 gives 216, 324, 432, 540, 648 and 756
			// pixels.
			Input.mousePosition = new Vector3((x1 + (x2 - x1) * i / 5f) * Screen.width, 0f, 0f);
			Frames(1);
		}
		Input.touching = false;
		// One frame with the finger up lets Finger clear its press, so the next drag taps anew.
		Frames(1);
	}

	private static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			Time.Frame(1f / 60f);
		}
	}
}
