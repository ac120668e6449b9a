/*
 * Rotates this object around z from horizontal finger drags, with inertia after release, and
 * builds a level of walls along z while tracking the next wall for collision tests. Update turns
 * drag distance into a target angle and eases the transform toward it. GenerateLevel runs on
 * refresh and fills the walls queue in z order. Collides tests only the front wall and moves it to
 * passedWalls once passed, and OnContinue kills those passed walls.
 */
using System.Collections.Generic;
using UnityEngine;

public sealed class Helix : Singleton<Helix>
{

	public override int GetPriority()
	{
		return 1;
	}

	/// <summary>
	/// Walls not yet passed, in the increasing z order GenerateLevel enqueues them; Collides relies
	/// on that order.
	/// </summary>
	private static Queue<Wall> walls = new Queue<Wall>();
	private static Queue<Wall> passedWalls = new Queue<Wall>();
	
	/// <summary>
	/// Gates drag input only, so inertia still plays out after a run ends.
	/// </summary>
	private bool maniable;
	
	private float angle;
	/// <summary>
	/// Last per-frame drag as a fraction of screen width; it is kept after release to carry the
	/// spin.
	/// </summary>
	private float lastDeltaAngle;
	private float lastTouchX;
	
	/// <summary>
	/// Generation cursor; after GenerateLevel it holds the z of the last wall placed.
	/// </summary>
	private static float z;


	protected override void Awake()
	{
		base.Awake();
	}

	protected override void OnStartRun(Run run)
	{
		enabled = true;
		maniable = true;
	}

	protected override void OnEndRun()
	{
		maniable = false;
	}

	protected override void OnRefresh()
	{
		enabled = false;
		GenerateLevel();
	}

	protected override void OnTap()
	{
		lastTouchX = GetMouseX();
	}
	

	void Update()
	{
		if (maniable && Finger.IsPressing())
		{
			float mouseX = GetMouseX();
			lastDeltaAngle = lastTouchX - mouseX;
			// A full-width drag of 1.0 moves the target by 612 degrees; dragging left gives a
			// positive delta.
			angle += lastDeltaAngle * 360.0f * 1.7f;
			lastTouchX = mouseX;
		}
		else if (lastDeltaAngle != 0.0f)
		{
			// Shrinks the delta by 5*deltaTime of itself, about 8% per frame at 60 fps, so the
			// spin slows smoothly.
			lastDeltaAngle -= lastDeltaAngle * 5f * Time.deltaTime;
			angle += lastDeltaAngle * 360.0f * 1.7f;
		}
		
		float currentAngle = transform.eulerAngles.z;
		// Keeps the target within one turn of the rendered angle so easing does not spin through
		// accumulated turns.
		while (angle-currentAngle > 360.0f)
		{
			angle -= 360.0f;
		}
		while (currentAngle-angle > 360.0f)
		{
			angle += 360.0f;
		}
		// Closes 20*deltaTime of the gap, about a third per frame at 60 fps.
		currentAngle += (angle - currentAngle) * 20f * Time.deltaTime;
		
		for (; currentAngle > 360.0f; currentAngle -= 360.0f) {}
		for (; currentAngle < 0.0f; currentAngle += 360.0f) {}
		
		transform.eulerAngles = new Vector3(0.0f, 0.0f, currentAngle);
	}

	private float GetMouseX()
	{
		// Normalised by width so drag speed does not depend on resolution.
		return Input.mousePosition.x / Screen.width;
	}


	public static float GetGenerationZ()
	{
		return z;
	}
	
	private void GenerateLevel()
	{
		walls.Clear();
		passedWalls.Clear();
		Wall.KillAll();

		Ball.simulateWhileGenerating = true;
		
		float interWallSpace = Parameters.INTER_WALL_SPACE;

		// Starts one spacing early because the first pass skips the colour branch (bumpCombo is
		// -1) and adds interWallSpace, placing the first wall at z 7.
		z = 7f - interWallSpace;
		float length = FinishLine.GetDistance() - 4.0f - interWallSpace;
		
		
		Color[] template = Level.SampleTemplate(Parameters.COLOR_COUNT);
		Color color = template[Random.Range(0, template.Length)];
		
		Neuron.ColorChanged(color);
		
		// The initial color is always the same, because the player still has no say in it
		int bumpCombo = -1;
		// Starts at -1 so the first wall cannot be a spinner; values 0 and 1 allow one, capping
		// spinners at two in a row.
		int spinnerCombo = -1;
		while (z < length)
		{
			// Color change
			if (bumpCombo > -1 && bumpCombo < 3 && z+interWallSpace < length && Random.value < Parameters.COLOR_CHANGE_PROBABILITY)
			{
				if (bumpCombo > 0)
				{
					z += Parameters.BUMP_BUMP_DISTANCE;
				}
				else
				{
					z += Parameters.WALL_BUMP_DISTANCE;
				}

				// Choosing a wall color that is different than the current one
				template = Level.SampleTemplate(Parameters.COLOR_COUNT);
				Color newColor = template[Random.Range(0, template.Length)];
				// Needs the template to hold at least one other colour, or this loop never ends.
				while (newColor == color)
				{
					newColor = template[Random.Range(0, template.Length)];
				}
				color = newColor;
				
				// Generating wall
				Wall wall = SpawnWall(z);
				wall.Populate(null, color, false, false);
				walls.Enqueue(wall);
				
				bumpCombo++;
				continue;
			}
			
			// Normal wall generation
			
			if (bumpCombo > 0)
			{
				z += Parameters.BUMP_WALL_DISTANCE;
			}
			else
			{
				z += interWallSpace;
			}
			
			bool isSpinner = spinnerCombo < 2 && spinnerCombo >= 0 && z+interWallSpace<length && Random.value < Parameters.SPINNER_PROBABILITY;
			
			Color[] colors;
			if (isSpinner)
			{
				int colorCount = Parameters.SPINNER_COLOR_COUNT;
				colors = new Color[colorCount];
				for (int i = 0; i < colorCount; i++)
				{
					colors[i] = Utility.HexToColor("ffffff");
				}

				spinnerCombo++;
			}
			else
			{
				// Choosing the asked amount of colours at random, being sure one of them is the current color
				int colorCount = Mathf.Min(Parameters.WALL_COLOR_COUNT, template.Length);
				colors = new Color[colorCount];
				bool currentColorFound = false;
				// Partial Fisher-Yates shuffle of the template in place; if the current colour was
				// not drawn, the last slot is forced to it, e.g. red, blue, then current green.
				for (int i = 0; i < colorCount; i++)
				{
					if (!currentColorFound && i == colorCount - 1)
					{
						colors[i] = color;
						break;
					}
					
					int randomIndex = Random.Range(i, template.Length);
					
					Color colorAtI = template[randomIndex];
					template[randomIndex] = template[i];
					template[i] = colorAtI;
					colors[i] = colorAtI;
					
					if (colorAtI == color)
					{
						currentColorFound = true;
					}
				}
				spinnerCombo = 0;
			}
			
			
			// Generating wall
			Wall generatedWall = SpawnWall(z);
			float optionalOffset = generatedWall.Populate(colors, color, isSpinner, false);
			walls.Enqueue(generatedWall);
			
			// Spawning streak if can
			if (!isSpinner && Random.value < Parameters.WALL_STREAK_PROBABILITY && z+interWallSpace*0.25f<length)
			{
				// Capped by the number of quarter-spacings left; the loop starts at 1 because the
				// base wall counts.
				int wallStreakCount = Mathf.Min(Parameters.WALL_STREAK_COUNT, Mathf.FloorToInt((length-z)*4.0f/interWallSpace));
				
				float streakInterwallSpace = Parameters.WALL_STREAK_INTERVAL;
				float wallStreakAngle = Random.value<0.5f ? -Parameters.WALL_STREAK_ANGLE : Parameters.WALL_STREAK_ANGLE;
				
				for (int i = 1; i < wallStreakCount; i++)
				{
					z += streakInterwallSpace;
					
					generatedWall = SpawnWall(z);
					// Aligns each streak wall with the base wall's offset, then adds i steps of
					// one angle in a randomly chosen direction.
					float offset = optionalOffset - generatedWall.Populate(colors, color, false, true);
					generatedWall.Chain(generatedWall.transform.eulerAngles.z + offset + i*wallStreakAngle, i);
					
					walls.Enqueue(generatedWall);
				}
			}

			bumpCombo = 0;
		}

		Ball.simulateWhileGenerating = false;
	}

	private Wall SpawnWall(float z)
	{
		Wall wall = Wall.Get();
		
		wall.SetZ(z);
		
		wall.transform.SetParent(transform);
		
		return wall;
	}

	public static bool Collides(float z)
	{
		if (walls.Count == 0)
		{
			return false;
		}
		
		Wall.CollisionType collision = walls.Peek().Collides(z);
		
		if (collision == Wall.CollisionType.None)
		{
			return false;
		}
		
		if (collision == Wall.CollisionType.WrongColor)
		{
			GameCamera.Shake(0.01f, 40f, 0.02f);
			Device.Vibrate(Vibration.Failure, true);
			
			return true;
		}

		if (collision == Wall.CollisionType.RightColor)
		{
			Neuron.WallBroken();
		}
		// Any other collision type passes the wall.
		passedWalls.Enqueue(walls.Dequeue());
		
		return false;
	}
	
	protected override void OnContinue()
	{
		// Only passed walls are removed; unpassed walls stay in the queue.
		while (passedWalls.Count > 0)
		{
			passedWalls.Dequeue().Kill();
		}
	}
}
