// Stand-in for the Nas offerwall plugin, written for this project from the game's calls. There is no
// wall to show, so an opened wall closes at once; the point balance is 0 unless a test gives points.
using UnityEngine;

namespace Nas
{
    public class Plugin
    {
        public static readonly Plugin Instance = new Plugin();
        /// <summary>The user's point balance at the wall.</summary>
        public int userPoint;
        string handlerName;

        /// <summary>Remembers the object whose EventHandler gets the callbacks.</summary>
        public void init(bool cryptMode, string deviceId, string handlerName) => this.handlerName = handlerName;

        EventHandler Handler => GameObject.Find(handlerName).GetComponent<EventHandler>();

        public void open(string userId) => Handler.OnNASWallClose();

        public void getUserPoint() => Handler.OnUserPointSuccess(userPoint, "point");

        public void purchaseItem(string itemId, int count)
        {
            if (userPoint < count)
            {
                Handler.OnPurchaseItemNotEnoughPoint(itemId, count);
                return;
            }
            userPoint -= count;
            Handler.OnPurchaseItemSuccess(itemId, count, userPoint, "point");
        }
    }

    /// <summary>Receives the wall's callbacks; the game overrides the ones it needs.</summary>
    public class EventHandler : MonoBehaviour
    {
        public virtual void OnNASWallClose() { }
        public virtual void OnUserPointSuccess(int point, string unit) { }
        public virtual void OnUserPointError(int code) { }
        public virtual void OnPurchaseItemSuccess(string itemId, int purchaseCount, int point, string unit) { }
        public virtual void OnPurchaseItemNotEnoughPoint(string itemId, int purchaseCount) { }
        public virtual void OnPurchaseItemError(string itemId, int purchaseCount, int errorCode) { }
    }
}
