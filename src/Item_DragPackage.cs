/*
 * Turns a horizontal drag on a goods grid into a page-up or page-down request once the press is
 * released. OnDragStart arms the drag and OnDrag adds each x delta to DragX. OnPress on release
 * compares the total with a threshold of 6 and calls PageChange. PageChange first fires the
 * optional callback set by InitEvent, then routes the request to the panel that matches
 * itemPosType.
 */
using UnityEngine;

public class Item_DragPackage : MonoBehaviour
{
    /// <summary>
    /// Chooses which panel PageChange pages. The default OtherDefault falls through the switch, so
    /// only the callback runs.
    /// </summary>
    public GoodsPosType itemPosType = GoodsPosType.OtherDefault;
    _Event_PageChage EventPageChage;
    private float DragX;
    private bool IsDrag;

    private bool canMove = true;

    public void InitEvent(_Event_PageChage _event1)
    {
        EventPageChage = _event1;
    }

    public void OnDragStart()
    {
        IsDrag = true;
        this.canMove = true;
    }

    public void OnDrag(Vector2 detail)
    {
        if (this.canMove)
        {
            DragX += detail.x;
        }
    }

    void OnPress(bool isPressed)
    {
        if (!isPressed && IsDrag)
        {
            IsDrag = false;
            // Only a total strictly above 6 pages up and strictly below -6 pages down, so a net
            // drag of 4 does nothing. DragX is reset in every case, so the next drag starts from
            // zero.
            if (DragX > 6)
            {
                PageChange(true);
            }
            if (DragX < -6)
            {
                PageChange(false);
            }
            DragX = 0;
        }
    }
    void PageChange(bool bPageUp)
    {

        if (EventPageChage != null)
        {
            EventPageChage(bPageUp);
        }
        switch (itemPosType)
        {
            case GoodsPosType.Packet:
            case GoodsPosType.Packet_Decompose:
            case GoodsPosType.Packet_Depot:
            case GoodsPosType.Auction:
            case GoodsPosType.DrawingCompose:
                {
                    // These panels receive the request through a static field, where 1 means page
                    // up and 2 means page down.
                    UI_Package.PageType = bPageUp ? 1 : 2;
                }
                break;
            case GoodsPosType.ChatShow:
                {
                    UIChat.UpdateGoodsPage(bPageUp);
                }
                break;
            case GoodsPosType.Decompose:
                {
                    UIDecompose.changePage(bPageUp);
                }
                break;
            case GoodsPosType.ThousandTower:
                UISaoDangThousand.PageType = bPageUp ? 1 : 2;
                break;
            case GoodsPosType.Depot:
                {
                    UIDepot.changePage(bPageUp);
                }
                break;
            case GoodsPosType.UIGenieUpDecompose:
                UIGenieDecompose.pageType = bPageUp ? 1 : 2;
                break;
            default:
                break;
        }
    }
}
