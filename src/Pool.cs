/*
 * Singly linked first-in first-out queue used as an object pool: Add appends at the back, Pop and
 * Peek read the front, and enumeration walks from front to back.
 */
using System;
using System.Collections.Generic;
using System.Collections;

public sealed class Pool<T> : IEnumerable<T>
{
	private sealed class Link
	{
		public readonly T item;
		public Link next = null;

		public Link(T item)
		{
			this.item = item;
		}
	}

	private Link front = null;
	private Link back = null;

	public void Add(T item)
	{
		if (front == null)
		{
			front = new Link(item);
			back = front;
		}
		else
		{
			// This local shadows the field, so this.back below is the old tail that gets linked to
			// the new one.
			Link back = new Link(item);

			this.back.next = back;
			this.back = back;
		}
	}

	public T Pop()
	{
		// Popping the last item leaves front null, which is what IsEmpty and Add check to detect
		// an empty pool.
		if (front == null) throw new InvalidOperationException("This pool is empty!");

		T item = front.item;
		front = front.next;
		return item;
	}

	public T Peek()
	{
		if (front == null) throw new InvalidOperationException("This pool is empty!");

		return front.item;
	}

	public bool IsEmpty()
	{
		return front == null;
	}

	public void Clear()
	{
		front = null;
	}

	public IEnumerator<T> GetEnumerator()
	{
		if (front == null) yield break;

		Link current = front;
		while (current != null)
		{
			yield return current.item;
			current = current.next;
		}
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}
}
