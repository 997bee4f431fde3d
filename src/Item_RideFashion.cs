/*
 * List entry for one ride appearance. It shows the appearance's name, a state text chosen by
 * comparing the player's rank with the entry's open rank, and a check mark when the entry's ID
 * matches the selected ID. A click stores the ID in UIRideFashion.wantShowFID.
 */
using UnityEngine;

public class Item_RideFashion : MonoBehaviour {
    uint mRideIllsuionID;

    UILabel labName;
    UILabel labState;

    GameObject objCheck;

    int illsuionOpenRank;
    bool bInit = false;

    void InitComponent()
    {
        if (bInit) return;
        bInit = true;
        labName = transform.FindChild("Lab_Name").GetComponent<UILabel>();
        labState = transform.FindChild("Lab_State").GetComponent<UILabel>();
        objCheck = transform.FindChild("check").gameObject;
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    public void SetCheckState(uint crID)
    {
        InitComponent();
        objCheck.SetActive(mRideIllsuionID == crID);
    }

    public void SetData(RideIllsionInfo rsi, int mRank,int curUseID, uint crID)
    {
        InitComponent();
        labName.text = UnitySingleton<DataManager>.Instance.GetString(rsi.NameIndex);
        // The open rank comes from GetRank. The ID used for the check mark and the in-use test
        // comes from Rank.
        illsuionOpenRank = rsi.GetRank;
        mRideIllsuionID = (uint)rsi.Rank;
        refreshMe(curUseID, mRank, (int)crID);
    }

    public void refreshMe(int curUseID, int mRank, int crID)
    {
        // Three states, each with its own string ID: rank below the open rank; unlocked and in use
        // (curUseID matches); unlocked and not in use.
        if (mRank >= illsuionOpenRank)
        {
            if (curUseID == mRideIllsuionID)
            {
                labState.text = UnitySingleton<DataManager>.Instance.GetString(501404);
            }
            else
            {
                labState.text = UnitySingleton<DataManager>.Instance.GetString(501402);
            }
        }
        else
        {
            labState.text = UnitySingleton<DataManager>.Instance.GetString(501403);
        }
        SetCheckState((uint)crID);
    }

    void OnClick()
    {
        // An ID of 0 means no data has been set, so the click is ignored.
        if (mRideIllsuionID > 0)
        {
            UIRideFashion.wantShowFID = mRideIllsuionID;
        }
    }
}
