/*
 * List entry for one ride illusion, showing its name, a state text, a check mark for the selected
 * entry and a red tip. SetData stores the illusion's FashionID. refreshMe derives the rest from
 * the main player's activation state, levels and goods counts, so it can be called again with new
 * in-use and selected IDs to update the entry in place. A click on an entry with data stores its
 * ID in UIRideIllusion.wantShowFID.
 */
using UnityEngine;

public class Item_RideIllusion : MonoBehaviour {
    uint mRideIllsuionID;

    UILabel labName;
    UILabel labState;

    GameObject objCheck;
    GameObject objRed;
    bool bInit = false;

    void InitComponent()
    {
        if (bInit) return;
        bInit = true;
        labName = transform.FindChild("Lab_Name").GetComponent<UILabel>();
        labState = transform.FindChild("Lab_State").GetComponent<UILabel>();
        objCheck = transform.FindChild("check").gameObject;
        objRed = transform.FindChild("sprRed").gameObject;
    }

    public void Hide()
    {
        // Clearing the ID makes refreshMe return at once and clicks be ignored until SetData runs
        // again.
        mRideIllsuionID = 0;
        this.gameObject.SetActive(false);
    }

    public void SetCheckState(uint crID)
    {
        InitComponent();
        objCheck.SetActive(mRideIllsuionID == crID);
    }

    public void SetData(RideIllsionInfo rsi, int curUseID, uint crID)
    {
        InitComponent();
        labName.text = UnitySingleton<DataManager>.Instance.GetString(rsi.NameIndex);
        mRideIllsuionID = rsi.FashionID;
        refreshMe(curUseID, (int)crID);
    }

    public void refreshMe(int curUseID, int crID)
    {
        // Both early returns skip SetCheckState, so the check mark keeps its previous state.
        if (mRideIllsuionID == 0)
        {
            return;
        }
        bool isActive = UnitySingleton<PlayerManager>.Instance.MainPlayer.RideIllusionIsActive(mRideIllsuionID);
        RideIllsionInfo riNow = UnitySingleton<DataManager>.Instance.GetRideIllusionInfOnly(mRideIllsuionID);
        if (riNow == null)
        {
            return;
        }
        // For an active illusion, the tip shows only when the current level still has experience
        // to gain (UpExp > 0) and the player holds at least StuffCount of its material. Without
        // level data, or with UpExp 0, the tip stays off.
        if (isActive)
        {
            objRed.SetActive(false);
            if (curUseID == mRideIllsuionID)
            {
                labState.text = UnitySingleton<DataManager>.Instance.GetString(501404);
            }
            else
            {
                labState.text = UnitySingleton<DataManager>.Instance.GetString(501402);
            }
            uint curLevel = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetRideIllusionLevel(mRideIllsuionID);
            RideIllusionLevelInfo rili = riNow.GetIllusionLevelInfoByLevel(curLevel);
            if (rili != null && rili.UpExp > 0)
            {
                uint myHave = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(rili.Stuffid);
                objRed.SetActive(myHave >= rili.StuffCount);
            }
        }
        else
        {
            labState.text = UnitySingleton<DataManager>.Instance.GetString(501403);
            if (riNow != null)
            {
                // A locked illusion with unlock type 2 needs a goods count: holding 5 against
                // UnLockGoodsNum 5 lights the tip. Any other type needs the illusion UnLockPreID
                // at level UnLockPreLv or higher.
                if (riNow.UnLockType == 2)
                {
                    uint myHave = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(riNow.UnLockGoodsID);
                    objRed.SetActive(myHave >= riNow.UnLockGoodsNum);
                }
                else
                {
                    uint curLV = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetRideIllusionLevel(riNow.UnLockPreID);
                    objRed.SetActive(curLV >= riNow.UnLockPreLv);
                }
            }
        }


        SetCheckState((uint)crID);
    }

    void OnClick()
    {
        if ( mRideIllsuionID> 0)
        {
            UIRideIllusion.wantShowFID = mRideIllsuionID;
        }
    }
}
