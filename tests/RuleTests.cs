using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests
{
	private sealed class Item : IPriority
	{
		public int priority;

		public int GetPriority()
		{
			return priority;
		}
	}

	public sealed class EarlyRecorder : Recorder
	{
		public override int GetPriority()
		{
			return -1;
		}
	}

	[Fact]
	public void PoolsAreFirstInFirstOutAndChainsOrderedByPriority()
	{
		Pool<int> pool = new Pool<int>();
		Assert.Throws<InvalidOperationException>(() => pool.Pop());
		pool.Add(1);
		pool.Add(2);
		Assert.Equal(1, pool.Pop());
		Assert.Equal(2, pool.Peek());
		pool.Clear();
		Assert.True(pool.IsEmpty());

		Item a = new Item { priority = 1 }, b = new Item { priority = 1 }, c = new Item(), d = new Item { priority = 2 };
		PriorityChain<Item> chain = new PriorityChain<Item>();
		foreach (Item item in new[] { a, d, b, c, c, b })
		{
			chain.Add(item);
		}
		Assert.Equal(new[] { c, c, a, b, b, d }, chain);
		chain.Remove(c);
		chain.Remove(b);
		Assert.Equal(new[] { a, d }, chain);
	}

	[Fact]
	public void NeuronsHearEventsLowestPriorityFirst()
	{
		Recorder events = Scene.events;
		Recorder early = new GameObject("Early", typeof(EarlyRecorder)).GetComponent<Recorder>();
		Recorder.tapped.Clear();
		Neuron.Tap();
		Assert.Equal(new[] { early, events }, Recorder.tapped);
	}

	[Fact]
	public void TheBallMeetsTheSegmentAtAngleZero()
	{
		Recorder events = Scene.events;
		Color red = new Color(1f, 0f, 0f), green = new Color(0f, 1f, 0f);
		Wall wall = Wall.Get();
		wall.SetZ(5f);
		Assert.Equal(wall.Populate(new[] { red, green, red }, green, false, false), wall.transform.eulerAngles.z, 3);
		wall.Chain(-130f, 0);
		Assert.Equal(Wall.CollisionType.None, wall.Collides(4.9f));
		Assert.Equal(Wall.CollisionType.RightColor, wall.Collides(5f));
		wall.Chain(-250f, 0);
		Assert.Equal(Wall.CollisionType.WrongColor, wall.Collides(5f));

		// A spinner's blade fills the first half of each segment; it turns by itself.
		wall.Populate(new[] { Color.white, Color.white, Color.white }, green, true, true);
		wall.Chain(-30f, 0);
		Assert.Equal(Wall.CollisionType.WrongColor, wall.Collides(5f));
		wall.Chain(-90f, 0);
		Assert.Equal(Wall.CollisionType.Passed, wall.Collides(5f));
		Time.Frame(0.1f);
		Assert.Equal(279f, wall.transform.eulerAngles.z, 3);

		wall.Populate(null, red, false, false);
		Assert.Equal(Wall.CollisionType.Passed, wall.Collides(5f));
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
