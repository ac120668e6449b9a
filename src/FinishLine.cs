/// <summary>
/// Fixes the depth, 50, at which a rolling ball ends the run.
/// </summary>
public static class FinishLine
{
	public static float GetDistance()
	{
		return 50f;
	}
}
