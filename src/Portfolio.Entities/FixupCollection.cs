/*
 * Observable collection that ignores inserts of items it already holds. Clear removes items one by
 * one through a copy, so each removal raises its own event listing the removed item.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Portfolio.Entities
{
    public class FixupCollection<T> : ObservableCollection<T>
    {
        protected override void ClearItems()
        {
            new List<T>(this).ForEach(t => Remove(t));
        }

        protected override void InsertItem(int index, T item)
        {
            if (!Contains(item))
            {
                base.InsertItem(index, item);
            }
        }
    }
}
