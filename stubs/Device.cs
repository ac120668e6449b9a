// Stand-in for the phone's vibrator, which isn't here: it keeps the last vibration asked for, for a
// run or a test to read.
public enum Vibration
{
	Failure
}

public static class Device
{
	public static Vibration? lastVibration;

	public static void Vibrate(Vibration vibration, bool force)
	{
		lastVibration = vibration;
	}
}
