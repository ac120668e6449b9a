/*
 * Checks the rules under the game one at a time: the pool's order, how PriorityChain and neuron
 * events order their members, how Wall maps the tower's angle to a segment, and Level's color
 * sampling.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests
{
	/// <summary>
	/// Priority -1 puts this recorder ahead of every neuron at the default 0.
	/// </summary>
	public sealed class EarlyRecorder : Recorder
	{
		public override int GetPriority()
		{
			return -1;
		}
	}

	[Fact]
	public void ThePoolIsFirstInFirstOut()
	{
		Pool<int> pool = new Pool<int>();
		Assert.Throws<InvalidOperationException>(() => pool.Pop());
		pool.Add(1);
		pool.Add(2);
		Assert.Equal(1, pool.Pop());
		Assert.Equal(2, pool.Peek());
		pool.Clear();
		Assert.True(pool.IsEmpty());
	}

	[Fact]
	public void NeuronsAndChainsGoByPriorityThenInOrderOfAdding()
	{
		Recorder events = Scene.events;
		Recorder early = new GameObject("Early", typeof(EarlyRecorder)).GetComponent<Recorder>();
		Recorder late = new GameObject("Late", typeof(Recorder)).GetComponent<Recorder>();
		Recorder.tapped.Clear();
		Neuron.Tap();
		Assert.Equal(new[] { early, events, late }, Recorder.tapped);

		PriorityChain<Recorder> chain = new PriorityChain<Recorder>();
		foreach (Recorder recorder in new[] { events, late, late, early, early })
		{
			chain.Add(recorder);
		}
		Assert.Equal(new[] { early, early, events, late, late }, chain);
		chain.Remove(early);
		chain.Remove(late);
		// One Remove each took out both copies of early and of late.
		Assert.Equal(new[] { events }, chain);
	}

	[Fact]
	public void TheBallMeetsTheSegmentAtAngleZero()
	{
		Recorder events = Scene.events;
		Color red = new Color(1f, 0f, 0f), green = new Color(0f, 1f, 0f);
		Wall wall = Wall.Get();
		wall.SetZ(5f);
		Assert.Equal(wall.Populate(new[] { red, green, red }, green, false, false), wall.transform.eulerAngles.z, 3);
		// Turned to 230: (360 − 230) / 120 = 1.08, so segment 1, which is green, the wall's color.
		wall.Chain(-130f, 0);
		Assert.Equal(Wall.CollisionType.None, wall.Collides(4.9f));
		Assert.Equal(Wall.CollisionType.RightColor, wall.Collides(5f));
		// At 110: 250 / 120 = 2.08, so segment 2, which is red, the wrong color.
		wall.Chain(-250f, 0);
		Assert.Equal(Wall.CollisionType.WrongColor, wall.Collides(5f));

		// A spinner's blade fills the first half of each segment; it turns by itself.
		wall.Populate(new[] { Color.white, Color.white, Color.white }, green, true, true);
		wall.Chain(-30f, 0);
		// At 330: 30 / 120 = 0.25 falls in the blade's half, so a hit; at 270, 0.75 passes.
		Assert.Equal(Wall.CollisionType.WrongColor, wall.Collides(5f));
		wall.Chain(-90f, 0);
		Assert.Equal(Wall.CollisionType.Passed, wall.Collides(5f));
		Time.Frame(0.1f);
		// 270 + 90 degrees a second × 0.1 s = 279.
		Assert.Equal(279f, wall.transform.eulerAngles.z, 3);

		wall.Populate(null, red, false, false);
		Assert.Equal(Wall.CollisionType.Passed, wall.Collides(5f));
		// A wall with null colors lets the ball pass and announces its color to every neuron.
		Assert.Equal(red, events.lastColor);
		wall.Kill();
	}

	[Fact]
	public void ALevelTemplateHoldsDistinctColorsOtherThanWhite()
	{
		Color[] template = Level.SampleTemplate(Parameters.COLOR_COUNT);
		Assert.Equal(Parameters.COLOR_COUNT, template.Distinct().Count());
		Assert.DoesNotContain(Color.white, template);
		Assert.NotSame(template, Level.SampleTemplate(Parameters.COLOR_COUNT));
	}
}
