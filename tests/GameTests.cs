/*
 * Plays game behaviour through the one shared Scene: most tests open with Scene.NewLevel, then
 * drive touches, frames and events and check the tower, walls, ball, camera, labels and star.
 * Static state such as Device.lastVibration carries over, so a test resets it before the step it
 * checks.
 */
using UnityEngine;
using Xunit;

public class GameTests
{
	[Fact]
	public void RefreshBuildsWallsFromDepthSevenToShortOfTheFinishLine()
	{
		Scene.NewLevel();

		float depth = 7f;
		// The first wall sits at depth 7; the loop then checks that each child is a Wall no
		// shallower than the one before.
		Assert.Equal(depth, Scene.tower.GetChild(0).localPosition.z);
		for (int i = 0; i < Scene.tower.childCount; i++)
		{
			Transform wall = Scene.tower.GetChild(i);
			Assert.NotNull(wall.GetComponent<Wall>());
			Assert.True(wall.localPosition.z >= depth);
			depth = wall.localPosition.z;
		}
		Assert.True(depth < FinishLine.GetDistance() - 4f);
	}

	[Fact]
	public void ADragTurnsTheTowerInARunOnly()
	{
		Scene.NewLevel();
		float before = Scene.Angle();
		Scene.Touch(true, 0.5f);
		Scene.Touch(true, 0f);
		Scene.Touch(false, 0f);
		Assert.Equal(before, Scene.Angle());

		// The finger lifts elsewhere first: the drag starts where it comes down.
		Neuron.StartRun(new Run());
		Scene.Touch(true, 1f);
		Scene.Frames(35);
		Scene.Touch(false, 1f);
		before = Scene.Angle();
		Scene.Touch(true, 0.5f);
		Scene.Touch(true, 0f);
		Scene.Frames(35);
		// (Angle − before + 360) % 360 = 306 is a net turn of −54 degrees for a leftward drag of
		// half the screen.
		Assert.Equal(306f, (Scene.Angle() - before + 360f) % 360f, 2);

		// A quick drag released coasts on past the easing, then stops.
		Scene.Touch(true, 0.05f);
		Scene.Touch(false, 0.05f);
		Scene.Frames(30);
		before = Scene.Angle();
		Scene.Frames(1);
		Assert.NotEqual(before, Scene.Angle(), 0);
		Scene.Frames(600);
		before = Scene.Angle();
		Scene.Frames(1);
		Assert.Equal(before, Scene.Angle(), 3);
	}

	[Fact]
	public void AWrongColorHitsAndTheRightOnePasses()
	{
		Scene.NewLevel();
		float right = Scene.Turn(Wall.CollisionType.RightColor);
		float wrong = Scene.Turn(Wall.CollisionType.WrongColor);
		Device.lastVibration = null;
		Assert.True(Helix.Collides(7f));
		Assert.Equal(Vibration.Failure, Device.lastVibration);
		// The hit shakes the camera: 0.005 s later it is off center, and by 0.005 + 2/60 ≈ 0.038 s
		// it rests at 0 again.
		Time.Frame(0.005f);
		Assert.NotEqual(0f, Scene.camera.localPosition.x);
		Scene.Frames(2);
		Assert.Equal(0f, Scene.camera.localPosition.x);

		Scene.tower.eulerAngles = new Vector3(0f, 0f, right);
		Assert.False(Helix.Collides(7f));
		Assert.Contains(Object.FindObjectsOfType<PointsDisplay>(), label => label.GetComponent<MeshRenderer>().enabled && label.GetComponent<TextMesh>().text == "+1");

		// The next check meets the deeper second wall.
		Scene.tower.eulerAngles = new Vector3(0f, 0f, wrong);
		Assert.False(Helix.Collides(7f));
	}

	[Fact]
	public void ContinueSendsThePassedWallBackToThePool()
	{
		Scene.NewLevel();
		Transform first = Scene.tower.GetChild(0);
		int count = Scene.tower.childCount;
		Scene.Turn(Wall.CollisionType.RightColor);
		Helix.Collides(7f);

		Neuron.Continue();
		// After the first wall is passed, Continue leaves one child fewer and a different first
		// child.
		Assert.Equal(count - 1, Scene.tower.childCount);
		Assert.NotSame(first, Scene.tower.GetChild(0));
	}

	[Fact]
	public void TheBallRollsUntilAWallStopsItAndTheRunEnds()
	{
		Scene.NewLevel();
		Device.lastVibration = null;
		Neuron.StartRun(new Run());
		// At 5 units a second the ball reaches 50 in 10 s, which is 600 frames, so 6000 frames is
		// a wide cap.
		for (int i = 0; i < 6000 && Scene.events.runsEnded == 0; i++)
		{
			Scene.Frames(1);
		}
		float z = Ball.GetZ();
		Assert.InRange(z, 7f - Parameters.INTER_WALL_SPACE, FinishLine.GetDistance());
		Assert.Equal(Vibration.Failure, Device.lastVibration);
		Scene.Frames(10);
		Assert.Equal(z, Ball.GetZ());
	}

	[Fact]
	public void APointsDisplayFollowsTheBallAndPoolsItselfOnce()
	{
		Scene.NewLevel();
		PointsDisplay label = PointsDisplay.Get();
		TextMesh text = label.GetComponent<TextMesh>();
		Assert.Equal(Color.white, text.color);

		Neuron.StartRun(new Run());
		Scene.Frames(30);
		Assert.Equal(Ball.GetZ(), label.transform.position.z);
		text.color = new Color(1f, 0f, 0f);
		// 65 frames, about 1.08 s, run past the one-second clip, and the label is hidden by then.
		Scene.Frames(35);
		Assert.False(label.GetComponent<MeshRenderer>().enabled);
		label.Kill();

		// Every label is pooled, each once: past them the prefab makes a new one.
		for (int i = Object.FindObjectsOfType<PointsDisplay>().Length; i > 0; i--)
		{
			PointsDisplay.Get();
		}
		Assert.NotSame(label, PointsDisplay.Get());
		// The old label, handed out again while the pool was drained, has had its red text reset
		// to white.
		Assert.Equal(Color.white, text.color);
	}

	[Fact]
	public void APerfectStarShowsOnGetOnly()
	{
		PerfectStar star = PerfectStar.Get();
		Transform sprite = star.transform.GetChild(0);
		Assert.Equal(new Vector3(0.25f, 0.25f, 0.25f), sprite.localScale);
		Assert.Equal(new Vector3(0f, 0.725f, 0f), sprite.localPosition);
		star.Kill();
		Assert.False(sprite.GetComponent<SpriteRenderer>().enabled);
		Assert.Same(star, PerfectStar.Get());
		Assert.True(sprite.GetComponent<SpriteRenderer>().enabled);
	}
}
