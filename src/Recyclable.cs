/*
 * Per-type pooling base: Get reuses a killed instance or instantiates the Resources prefab named
 * after the type, Kill returns a live instance to the pool only once, and the hooks run on each
 * change.
 */
using UnityEngine;

public abstract class Recyclable<T> : Neuron, IRecyclable where T : Recyclable<T>
{
	private static readonly Pool<T> pool = new Pool<T>();

	private bool alive = false;

	protected Recyclable()
	{
	}

	public static T Get()
	{
		T pooledObject;
		if (pool.IsEmpty()) pooledObject = ((GameObject)Object.Instantiate(Resources.Load(typeof(T).Name))).GetComponent<T>();
		else pooledObject = pool.Pop();

		pooledObject.alive = true;
		pooledObject.OnEnabled();
		return pooledObject;
	}

	public void Kill()
	{
		if (!alive) return;

		alive = false;
		pool.Add((T)this);
		OnDisabled();
	}

	protected virtual void OnEnabled()
	{
	}

	protected virtual void OnDisabled()
	{
	}
}
