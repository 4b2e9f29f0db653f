/*
 * Extends CollectionBase so that each completed clear, insert or remove raises Cleared, Inserted
 * or Removed. The handler receives the collection, and for insert and remove also the index and
 * item. Derived typed collections get these events without extra code.
 */
using System.Collections;

namespace BelveTro.Common
{
	/// <summary>
	/// CollectionBase that announces clearing, insertion and removal; derived types use
	/// CollectionBase's protected List.
	/// </summary>
	public class CollectionWithEvents : CollectionBase
	{
		public delegate void CollectionClear(CollectionBase collection);
		public delegate void CollectionChange(CollectionBase collection, int index, object value);

		public event CollectionClear Cleared;
		public event CollectionChange Inserted;
		public event CollectionChange Removed;

		protected override void OnClearComplete()
		{
			// The event is raised only after the base hook returns, so handlers see the collection
			// already changed.
			base.OnClearComplete();
			if (Cleared != null)
				Cleared(this);
		}

		protected override void OnInsertComplete(int index, object value)
		{
			base.OnInsertComplete(index, value);
			if (Inserted != null)
				Inserted(this, index, value);
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			base.OnRemoveComplete(index, value);
			if (Removed != null)
				Removed(this, index, value);
		}
	}
}
