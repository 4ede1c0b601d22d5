namespace QuariLix.Collections
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Linq;

	public class EmptyHistoryException : Exception
	{
		public EmptyHistoryException(string message, Exception innerException = null) : base(message, innerException)
		{
		}
	}

	/// <summary>
	/// Collection of limited capacity with immediate access to recently added elements. 
	/// </summary>
	public class History<T>
	{
		[DebuggerDisplay("Value = {Value}")]
		class Node
		{
			public T Value;
			public Node NextNode;
			public Node PrevNode;

			public Node(T value)
			{
				this.Value = value;
			}
		}

		private int capacity;
		private bool avoidDuplicates;
		/// <summary>
		/// first is the oldest entry, last the newest; both are null exactly when the history is
		/// empty.
		/// </summary>
		private Node first;
		private Node last;
		private int counter;

		public int Count
		{
			get { 
				return counter; 
			}
		}

		/// <summary>
		/// Create new instance of history collection.
		/// </summary>
		/// <param name="capacity">Maximum number of elements in history.</param>
		/// <param name="avoidDuplicates">Add element only once. If newly added element exists already in the collection it is moved up in hierarchy.</param>
		public History(int capacity, bool avoidDuplicates = false)
		{
			if(capacity < 1)
				throw new ArgumentOutOfRangeException("capacity");

			this.capacity = capacity;
			this.avoidDuplicates = avoidDuplicates;
		}

		private void removeFirst()
		{
			// Only called when counter exceeds capacity (at least 2), so first.NextNode is not
			// null here.
			if (first != null)
			{
				first = first.NextNode;
				first.PrevNode = null;
				counter--;
			}
		}

		/// <summary>
		/// Removes older occurrences of the newly added value from the collection.
		/// </summary>
		private void removeOlderDuplicates(T value)
		{
			if(Count <= 1)
				return;

			// Walks from the newest node's predecessor back to the oldest, so the node just pushed
			// is never removed; every match found has a non-null NextNode, which is relied on
			// below.
			for (Node node = last.PrevNode; node != null; node = node.PrevNode)
			{
				if(node.Value.Equals(value))
				{
					// remove node from list:
					if(node.PrevNode != null)
						node.PrevNode.NextNode = node.NextNode;
					else
						first = node.NextNode;

					node.NextNode.PrevNode = node.PrevNode;

					counter--;
				}
			}
		}

		/// <summary>
		/// Insert new element into the History collection.
		/// </summary>
		/// <param name="value">New element which will be inserted at the beginning of collection.</param>
		public void Push(T value)
		{
			if(value == null)
				throw new ArgumentNullException("element");

			// Pushing the same value as the newest entry is ignored even when duplicates are
			// allowed, so consecutive repeats are never stored twice.
			if(last != null && last.Value.Equals(value))
				return;

			var node = new Node(value) {
				PrevNode = last
			};

			if(last != null)
				last.NextNode = node;

			if(first == null)
				first = node;

			last = node;
			counter++;

			if (avoidDuplicates)
				removeOlderDuplicates(value);

			// Runs after duplicate removal, so the oldest entry is dropped only when the count
			// still exceeds capacity; with capacity 3 and 4 entries, one oldest node goes.
			if (counter > capacity)
				removeFirst();
		}
		
		/// <summary>
		/// Get and remove last added element. This method decrements counter and allow access to previously added elements.
		/// </summary>
		public T Pop()
		{
			// Pop on an empty history throws EmptyHistoryException rather than returning a default
			// value.
			if(first == null)
				throw new EmptyHistoryException("No elements in history");

			var result = last.Value;
			last = last.PrevNode;
			if(last != null)
				last.NextNode = null;
			else
				first = null;
			
			counter--;
			return result;
		}

		/// <summary>
		/// Get last added element.
		/// </summary>
		public T Peek()
		{
			if(last == null)
				throw new EmptyHistoryException("No elements in history");
			return last.Value;
		}

		/// <summary>
		/// Delete all elements in collection.
		/// </summary>
		public void Clear()
		{
			first = null;
			last = null;
			counter = 0;
		}

		/// <summary>
		/// Creates new array with history values.
		/// </summary>
		public T[] Values
		{
			get {
				// An empty history yields null, not an empty array.
				if(Count == 0)
					return null;

				var list = new List<T>();
				// Builds the array newest first, from last back to first.
				for (Node node = last; node != null; node = node.PrevNode)
				{
					list.Add(node.Value);
				}
				return list.ToArray();
			}
		}
	}
}
