using System.Collections.Generic;
using UnityEngine;

public static class Level
{
	private static readonly string[] palette = { "f44336", "ffc107", "4caf50", "2196f3", "9c27b0" };

	// Count different colors in random order, in a new array, since Helix shuffles it.
	public static Color[] SampleTemplate(int count)
	{
		List<string> left = new List<string>(palette);
		Color[] template = new Color[count];
		for (int i = 0; i < count; i++)
		{
			int index = Random.Range(0, left.Count);
			template[i] = Utility.HexToColor(left[index]);
			left.RemoveAt(index);
		}
		return template;
	}
}
