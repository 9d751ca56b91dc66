/*
 * Holds a Cancel flag, false by default, that receivers can set.
 */
namespace BrameNia.Utils
{
    public class EventSendingListItemsEvent
    {
        public bool Cancel { get; set; }
    }
}
