using UnityEngine;
using Nas;
using UnityEngine.UI;

/// <summary>
/// Turns offerwall points into diamonds when the wall is closed.
/// </summary>
public class NasServerHandler : Nas.EventHandler
{
    public TouchGold touchGold;
    public NewIconHandle nih;

    public override void OnNASWallClose()
    {
        // Closing the wall triggers a balance request, and the answer arrives in
        // OnUserPointSuccess.
        Plugin.Instance.getUserPoint();
    }

    public override void OnUserPointSuccess(int point, string unit)
    {
        // One point becomes one diamond. A zero or negative balance changes nothing.
        if (point > 0)
        {
            touchGold.diamond = touchGold.diamond + point;

            // This buys item "477" with the points just credited. The diamonds are already added,
            // and the purchase callbacks below do nothing.
            Plugin.Instance.purchaseItem("477", point);

            // Saving right away keeps the new diamonds.
            nih.Save();

        }
    }

    /// <summary>
    /// 유저포인트 얻기에 실패하면 callback.
    /// </summary>
    /// <param name="code">응답코드.</param>
    public override void OnUserPointError(int code)
    {

    }

    /// <summary>
    /// 아이템 구매에 성공하면 호출됩니다.
    /// </summary>
    /// <param name="itemId">아이템id</param>
    /// <param name="purchaseCount">구매개수.</param>
    /// <param name="point">보유 유저포인트</param>
    /// <param name="unit">유저포인트 단위.</param>
    public override void OnPurchaseItemSuccess(string itemId, int purchaseCount, int point, string unit)
    {
        
    }

    /// <summary>
    /// 포인트가 모자라서 아이템 구매에 실패하면 호출됩니다.
    /// </summary>
    /// <param name="itemId">아이템id</param>
    /// <param name="purchaseCount">구매개수.</param>
    public override void OnPurchaseItemNotEnoughPoint(string itemId, int purchaseCount)
    {
        
    }

    /// <summary>
    /// 아이템 구매에 실패하면 callback.
    /// </summary>
    /// <param name="itemId">아이템id</param>
    /// <param name="purchaseCount">구매개수.</param>
    /// <param name="errorCode">에러코드.</param>
    public override void OnPurchaseItemError(string itemId, int purchaseCount, int errorCode)
    {
        
    }
}
