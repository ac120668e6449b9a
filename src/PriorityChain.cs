/*
 * Doubly linked list kept sorted by ascending GetPriority value: Add inserts each item in place,
 * Remove unlinks every element equal to the given item, and enumeration yields items in priority
 * order.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public sealed class PriorityChain<T> : IEnumerable<T> where T : IPriority
{
	private sealed class Link
	{
		private readonly T item;

		private Link previous = null;
		private Link next = null;

		public Link(T item)
		{
			this.item = item;
		}

		public T GetItem()
		{
			return item;
		}

		/// <summary>
		/// Splices other in directly after this link, rewiring the old successor's back pointer
		/// first so that successor is not lost.
		/// </summary>
		public void AddAfter(Link other)
		{
			if (next != null)
			{
				next.previous = other;
				other.next = next;
			}
			next = other;
			other.previous = this;
		}

		public void Remove()
		{
			if (previous != null) previous.next = next;
			if (next != null) next.previous = previous;
		}

		public Link GetNext()
		{
			return next;
		}
	}

	private Link first = null;

	public void Add(T item)
	{
		if (first == null)
		{
			first = new Link(item);
			return;
		}

		int priority = item.GetPriority();

		// Only a strictly lower priority than the head's becomes the new head; an equal priority
		// falls through and goes after the existing ones.
		if (first.GetItem().GetPriority() > priority)
		{
			Link link = new Link(item);
			link.AddAfter(first);
			first = link;
			return;
		}

		Link before = first;
		Link current = before.GetNext();

		while (current != null)
		{
			// The scan stops at the first strictly greater priority, so with priorities 1, 3, 3, 5
			// a new 3 lands after the second 3.
			if (current.GetItem().GetPriority() > priority) break;

			before = current;
			current = before.GetNext();
		}

		before.AddAfter(new Link(item));
	}

	public void Remove(T item)
	{
		if (first == null) return;

		while (first != null && first.GetItem().Equals(item))
		{
			Link removed = first;
			first = removed.GetNext();
			removed.Remove();
		}
		if (first == null) return;

		Link before = first;
		Link current = before.GetNext();

		while (current != null)
		{
			// before only advances when current is kept, because after a removal before's next
			// already points past the removed link.
			if (current.GetItem().Equals(item)) current.Remove();
			else before = current;

			current = before.GetNext();
		}
	}

	public IEnumerator<T> GetEnumerator()
	{
		Link current = first;
		while (current != null)
		{
			yield return current.GetItem();
			current = current.GetNext();
		}
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}
}
