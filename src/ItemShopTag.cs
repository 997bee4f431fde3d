/*
 * Builds one shop tab from a MyShopTagF. SetData sets the tab label, then fills ToggleSmall with
 * one child per sub-tag and lets UIGrid lay them out. SetCheck depends on SetData having run
 * first, because it reads the stored tag info and the transforms recorded for each sub-tag. It
 * uses them to move the big and small selection markers onto this tab and the sub-tag whose shop
 * ID matches.
 */
using UnityEngine;

public class ItemShopTag : MonoBehaviour
{
    /// <summary>
    /// Holds one transform per sub-tag, in the same order as mShopTagS, so SetCheck can reach a
    /// sub-tag's object by its list position.
    /// </summary>
    Transform[] myTran;
    MyShopTagF mTaginfo;
    public void SetData(MyShopTagF mst)
    {
        mTaginfo = mst;
        transform.FindChild("Lab_Tag").GetComponent<UILabel>().text = DataManager.Instance.GetString(mst.TagNameIndex);
        transform.FindChild("ToggleSmall").gameObject.SetActive(mst.mShopTagS.Count > 0);
        myTran = new Transform[mst.mShopTagS.Count];
        if (mst.mShopTagS.Count > 0)
        {
            Transform tranS = transform.FindChild("ToggleSmall");
            // The existing TS_1 child becomes the first entry and is cloned for the rest, so three
            // sub-tags give TS_1 plus two copies.
            GameObject objDemo = tranS.FindChild("TS_1").gameObject;
            for (int i = 0; i < mst.mShopTagS.Count; ++i)
            {
                GameObject obj = null;
                if (i == 0)
                {
                    obj = objDemo;
                }
                else
                {
                    obj = GameObject.Instantiate(objDemo) as GameObject;
                }
                myTran[i] = obj.transform;
                // Clones are created without a parent. Reparenting them under ToggleSmall lets the
                // grid place them, and the scale reset keeps every entry at unit scale.
                obj.transform.parent = tranS;
                // Renames each entry to TS_<index>_<shopID>, so index 2 with shop 7 becomes
                // TS_2_7.
                obj.name = "TS_" + mst.mShopTagS[i].index + "_" + mst.mShopTagS[i].shopID;
                obj.transform.localScale = Vector3.one;
                obj.transform.FindChild("Lab_TagS").GetComponent<UILabel>().text = DataManager.Instance.GetString(mst.mShopTagS[i].TagNameIndex);
            }
            tranS.GetComponent<UIGrid>().Reposition();
        }
    }

    /// <summary>
    /// Returns true when sID is this tab's own shop or any sub-tag's shop. The small marker goes
    /// under the last matching sub-tag and is hidden when none matches. On any match, the big
    /// marker moves under this tab; otherwise it stays where it was.
    /// </summary>
    public bool SetCheck(int sID, Transform tranBig, Transform tranSmall)
    {
        bool bRet = false;
        for (int i = 0; i < mTaginfo.mShopTagS.Count; ++i)
        {
            if (mTaginfo.mShopTagS[i].shopID == sID)
            {
                bRet = true;
                tranSmall.parent = myTran[i];
                tranSmall.localPosition = Vector3.zero;
            }
        }
        tranSmall.gameObject.SetActive(bRet);
        if (mTaginfo.shopID == sID || bRet)
        {
            tranBig.parent = this.transform;
            tranBig.gameObject.gameObject.SetActive(true);
            tranBig.localPosition = Vector3.zero;
            bRet = true;
        }
        return bRet;
    }
}
