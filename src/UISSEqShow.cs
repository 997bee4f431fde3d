/*
 * Fills one equipment detail panel from an SSEquipServer: name with enhancement level, score and
 * grade, base properties, the record's own extra properties, description, icon and equipped mark.
 * UISSGoodTip uses two instances, one for the viewed item and one for the item worn in the same
 * position. _Hide only raises UISSGoodTip.HideMe, and the tip then hides itself on its next
 * FixedUpdate.
 */
using UnityEngine;

public class UISSEqShow : MonoBehaviour
{
    bool bInit = false;
    UILabel eqName;
    UILabel eqScore;
    UILabel EqCQPro;
    GameObject objQH;
    UILabel EqNorPro;
    GameObject objUse;
    GameObject isEquip;
    GameObject objSale;
    GameObject objNoUse;
    Item_SSGoods curEquip;
    UILabel Eqmaioshu;
    uint id;
    int baseID;
    GoodsData myData = new GoodsData();
    void Init()
    {
        if (bInit)
            return;
        bInit = true;
        eqName = transform.FindChild("Lab_Name").GetComponent<UILabel>();
        eqScore = transform.FindChild("Lab_Score").GetComponent<UILabel>();
        EqNorPro = transform.FindChild("Item_GBaseP/LabPro").GetComponent<UILabel>();
        EqCQPro = transform.FindChild("Item_GLegendP/LabPro").GetComponent<UILabel>();
        Eqmaioshu = transform.FindChild("Item_State/Lab_desc").GetComponent<UILabel>();
        curEquip = transform.FindChild("Item_eq").GetComponent<Item_SSGoods>();
        curEquip.myGoodType(0);
        isEquip = transform.FindChild("IsEquip").gameObject;
    }
    public void ShowThisUI(SSEquipServer mySSeq)
    {
        Init();
        id = mySSeq.EquipID;
        baseID = (int)mySSeq.baseIndex;
        // An unknown base index returns early, leaving the panel's previous text and visibility
        // unchanged.
        myData = GoodsManager.Instance.GetGoods(baseID);
        if (myData == null)
            return;
        eqName.text = myData.GetName(true);
        if (mySSeq.intensifyLevel > 0)
        {
            // Level 3 appends +3 inside an NGUI color tag after the name.
            eqName.text += "[96ff00]+" + mySSeq.intensifyLevel + "[-]";
        }
        // Score is BaseScore plus StarScore, followed by the grade from a second format string.
        eqScore.text = string.Format(DataManager.Instance.GetString(900128), myData.BaseScore + myData.StarScore);
        eqScore.text += string.Format(DataManager.Instance.GetString(900129), mySSeq.EquipGrade);
        string strbase = string.Empty;
        // Gets the property type that enhancement raises at this equip position. Only a base
        // property of that type gets the enhancement bonus appended, and only when the level is
        // above 0.
        int pro = DataManager.Instance.GetShenShouProTypeBypos(mySSeq.EquipPos);
        for (int i=0; i< myData.addInfo.Count; ++i)
        {
            // The separator goes before every entry but the first, so two properties give "a\nb"
            // with no trailing newline.
            if (!string.IsNullOrEmpty(strbase))
                strbase += "\n";
            strbase += DataManager.Instance.GetAddtionProFomatString(myData.addInfo[i].Type, myData.addInfo[i].Value);
            if (mySSeq.intensifyLevel > 0 && pro == myData.addInfo[i].Type)
            {
                strbase += "  " + string.Format(DataManager.Instance.GetString(501107), DataManager.Instance.GetShenShouProValueByLv(mySSeq.EquipPos, (int)mySSeq.intensifyLevel));
            }
        }
        EqNorPro.text = strbase;

        string curcq = string.Empty;

        // Extra properties come from the server record's pro list, not from the goods table.
        for (int i = 0; i < mySSeq.pro.Count; ++i)
        {
            if (!string.IsNullOrEmpty(curcq))
                curcq += "\n";
            curcq += DataManager.Instance.GetAddtionProFomatString(mySSeq.pro[i].Type, mySSeq.pro[i].Value);
        }
        EqCQPro.text = curcq;
        Eqmaioshu.text = DataManager.Instance.GetString(myData.DescID);

        curEquip.SetData(id, myData.GoodIndex, (int)mySSeq.intensifyLevel);
        isEquip.SetActive(mySSeq.IsEquip);
        gameObject.SetActive(true);
    }
    public void Hide()
    {
        gameObject.SetActive(false);
    }
    public void _Hide()
    {
        UISSGoodTip.HideMe = true;
    }
}
