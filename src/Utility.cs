/*
 * Parses an RRGGBB hex string into a Color: 0000ff gives (0, 0, 1).
 */
using System;
using UnityEngine;

public static class Utility
{
	public static Color HexToColor(string hex)
	{
		int rgb = Convert.ToInt32(hex, 16);
		return new Color((rgb >> 16 & 255) / 255f, (rgb >> 8 & 255) / 255f, (rgb & 255) / 255f);
	}
}
