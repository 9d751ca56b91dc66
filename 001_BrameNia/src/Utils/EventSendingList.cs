using System.Collections.ObjectModel;

namespace BrameNia.Utils
{
   /// <summary>
   /// A list that tells its handlers about each item added or removed, after the change; a
   /// handler that sets Cancel has the change taken back.
   /// </summary>
   public class EventSendingList<T> : Collection<T>
   {
      public delegate void ItemsEventHandler(T item, EventSendingListItemsEvent e);

      public event ItemsEventHandler ItemAdded, ItemRemoved;

      protected override void InsertItem(int index, T item)
      {
         base.InsertItem(index, item);
         if (Send(ItemAdded, item))
            base.RemoveItem(index);
      }

      protected override void RemoveItem(int index)
      {
         T item = this[index];
         base.RemoveItem(index);
         if (Send(ItemRemoved, item))
            base.InsertItem(index, item);
      }

      protected override void SetItem(int index, T item)
      {
         RemoveItem(index);
         InsertItem(index, item);
      }

      protected override void ClearItems()
      {
         for (int i = Count - 1; i >= 0; i--)
            RemoveItem(i);
      }

      /// <summary>
      /// Returns whether a handler cancelled.
      /// </summary>
      bool Send(ItemsEventHandler h, T item)
      {
         EventSendingListItemsEvent e = new EventSendingListItemsEvent();
         if (h != null) h(item, e);
         return e.Cancel;
      }
   }
}
