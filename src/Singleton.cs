/// <summary>
/// Stores the latest awakened T in instance, after joining Neuron's chain.
/// </summary>
public abstract class Singleton<T> : Neuron where T : Singleton<T>
{
	protected static T instance;

	protected override void Awake()
	{
		base.Awake();
		instance = (T)this;
	}
}
