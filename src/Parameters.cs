public static class Parameters
{
	public const float INTER_WALL_SPACE = 2f;
	// A color change needs at least two colors to choose from.
	public const int COLOR_COUNT = 4;
	public const int WALL_COLOR_COUNT = 3;
	public const int SPINNER_COLOR_COUNT = 3;

	public const float COLOR_CHANGE_PROBABILITY = 0.15f;
	public const float WALL_BUMP_DISTANCE = 1.5f;
	public const float BUMP_BUMP_DISTANCE = 1f;
	public const float BUMP_WALL_DISTANCE = 1.5f;

	public const float SPINNER_PROBABILITY = 0.2f;
	// Degrees a second.
	public const float SPINNER_SPEED = 90f;

	public const float WALL_STREAK_PROBABILITY = 0.2f;
	public const int WALL_STREAK_COUNT = 4;
	public const float WALL_STREAK_INTERVAL = 0.5f;
	public const float WALL_STREAK_ANGLE = 15f;

	// Units a second.
	public const float BALL_SPEED = 5f;
}
