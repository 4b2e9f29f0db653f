/*
 * Typed wrapper over the inherited List that takes and returns TouchTreeNode items. Every change
 * made through it raises the Inserted, Removed or Cleared events of CollectionWithEvents.
 */
using System;
using BelveTro.Common;

namespace BelveTro.UI
{
	public class TouchTreeNodeCollection : CollectionWithEvents
	{
		public TouchTreeNodeCollection()
		{ }

		public int Add(TouchTreeNode value)
		{
			return List.Add(value);
		}

		public void Remove(TouchTreeNode value)
		{
			List.Remove(value);
		}

		public void Insert(int index, TouchTreeNode value)
		{
			List.Insert(index, value);
		}

		public bool Contains(TouchTreeNode value)
		{
			return List.Contains(value);
		}

		public TouchTreeNode this[int index]
		{
			get
			{
				// The "as" cast yields null for any item that is not a TouchTreeNode.
				return List[index] as TouchTreeNode;
			}
		}

		public int IndexOf(TouchTreeNode node)
		{
			return List.IndexOf(node);
		}
	}
}
