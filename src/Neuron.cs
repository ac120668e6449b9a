/*
 * Every neuron joins one static PriorityChain on Awake, and each static event method calls the
 * matching virtual handler on every member in chain order. Subclasses override only the handlers
 * they need. Nothing removes a neuron from the chain, and Send ignores enabled.
 */
using System;
using UnityEngine;

// The event hub: each event goes to every neuron, lowest priority first.
public class Neuron : MonoBehaviour, IPriority
{
	private static readonly PriorityChain<Neuron> neurons = new PriorityChain<Neuron>();

	public virtual int GetPriority()
	{
		return 0;
	}

	/// <summary>
	/// An override that skips base.Awake keeps that neuron from hearing any event; Singleton's
	/// override calls it.
	/// </summary>
	protected virtual void Awake()
	{
		neurons.Add(this);
	}

	private static void Send(Action<Neuron> handler)
	{
		foreach (Neuron neuron in neurons)
		{
			handler(neuron);
		}
	}

	public static void Refresh()
	{
		Send(neuron => neuron.OnRefresh());
	}

	public static void StartRun(Run run)
	{
		Send(neuron => neuron.OnStartRun(run));
	}

	public static void EndRun()
	{
		Send(neuron => neuron.OnEndRun());
	}

	public static void Tap()
	{
		Send(neuron => neuron.OnTap());
	}

	public static void Continue()
	{
		Send(neuron => neuron.OnContinue());
	}

	public static void ColorChanged(Color color)
	{
		Send(neuron => neuron.OnColorChanged(color));
	}

	public static void WallBroken()
	{
		Send(neuron => neuron.OnWallBroken());
	}

	protected virtual void OnRefresh()
	{
	}

	protected virtual void OnStartRun(Run run)
	{
	}

	protected virtual void OnEndRun()
	{
	}

	protected virtual void OnTap()
	{
	}

	protected virtual void OnContinue()
	{
	}

	protected virtual void OnColorChanged(Color color)
	{
	}

	protected virtual void OnWallBroken()
	{
	}
}
