using UnityEngine;

public sealed class Finger : MonoBehaviour
{
	private bool wasPressing;

	public static bool IsPressing()
	{
		return Input.GetMouseButton(0);
	}

	private void Update()
	{
		// The tap goes out on the frame the finger comes down; Helix takes the drag's start from it.
		if (IsPressing() && !wasPressing) Neuron.Tap();
		wasPressing = IsPressing();
	}
}
