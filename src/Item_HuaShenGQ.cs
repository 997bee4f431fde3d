/*
 * Shows one stage entry with its description in white when the main player's level reaches the
 * stage's NeedLv, or in red otherwise; a click stores the stage id in static fields of
 * UIHuaShenFB.
 */
using UnityEngine;
using System;

public class Item_HuaShenGQ : MonoBehaviour
{
    bool bInit;
    int id;
    UILabel Lab;

    void Init()
    {
        if (bInit) return;
        bInit = true;
        Lab = transform.FindChild("Lab").GetComponent<UILabel>();
    }
    public void SetData(HuaShenFuBen huaShenFuBen)
    {
        Init();
        id = huaShenFuBen.id;
        string str = UnitySingleton<DataManager>.Instance.GetString(huaShenFuBen.FuBenDesc);
        // The comparison is inclusive, so level 30 against NeedLv 30 gets the white NGUI colour
        // tag.
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel >= huaShenFuBen.NeedLv)
        {
            Lab.text = "[FFFFFFFF]" + str.Replace("\\n", "\n") + "[-]";
        }
        else
        {
            Lab.text = "[FF0000FF]"+str.Replace("\\n", "\n")+"[-]";
        }
    }
    void OnClick()
    {
        UIHuaShenFB.bSelectGQ = true;
        UIHuaShenFB.SelectFuBenID = id;
    }
}
