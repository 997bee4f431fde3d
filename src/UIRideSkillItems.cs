/*
 * Two list widgets. Item_RideProInfo shows one property's name, its current value and, when
 * positive, an increase. Item_RideSkillList is one row of up to three skill cells. It remembers in
 * filledNum how many cells hold a skill, so its refresh calls touch only those cells.
 */
using UnityEngine;
using System.Collections.Generic;

public class Item_RideProInfo : MonoBehaviour {
    UILabel labName;
    UILabel labCurValue;
    UILabel labAddValue;

    GameObject objSpr;

    bool bInit = false;

    void InitComoponent()
    {
        if (bInit) return;
        bInit = true;
        labName = transform.FindChild("Label_Name").GetComponent<UILabel>();
        labCurValue = transform.FindChild("Label_Cur").GetComponent<UILabel>();
        labAddValue = transform.FindChild("Label_Add").GetComponent<UILabel>();
        objSpr = transform.FindChild("Sprite").gameObject;
    }

    public void SetData(int proIndex,int curV,int AddV)
    {
        InitComoponent();
        this.gameObject.SetActive(true);
        labName.text = UnitySingleton<DataManager>.Instance.GetAddtionProName(proIndex);
        labCurValue.text = UnitySingleton<DataManager>.Instance.GetAddtionProValue(proIndex,curV);
        // The arrow sprite and the "+" text appear only for a positive increase; 0 or below clears
        // the text.
        objSpr.SetActive(AddV > 0);
        labAddValue.text = AddV > 0 ? "+" + UnitySingleton<DataManager>.Instance.GetAddtionProValue(proIndex,AddV) : string.Empty;
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }
}

public class Item_RideSkillList : MonoBehaviour {
    const int ItemMaxNum = 3;
    bool bint = false;
    UIRideSkill_Item[] Item_RideSkill = new UIRideSkill_Item[ItemMaxNum];
    /// <summary>
    /// Number of cells that got a skill in the last Setdata. The refresh loops stop here, which
    /// skips empty cells.
    /// </summary>
    int filledNum = 0;
    private void Init()
    {
        if (bint) return;
        bint = true;
        for (int i = 0; i < ItemMaxNum; i++)
        {
            Item_RideSkill[i] = transform.FindChild("Item_SKill_" + (i + 1)).GetComponent<UIRideSkill_Item>();
        }
    }
    public void Setdata(List<RideSkill> skillList)
    {
        Init();
        this.gameObject.SetActive(true);
        // Example: 2 skills fill cells 1 and 2, empty cell 3 and set filledNum to 2. Skills beyond
        // the third are not shown.
        filledNum = Mathf.Min(skillList.Count, ItemMaxNum);
        int aa = 0;
        for (int i = 0; i < ItemMaxNum; i++)
        {
            if (i < skillList.Count)
            {
                Item_RideSkill[i].gameObject.SetActive(true);
                Item_RideSkill[i].SetData(skillList[i].skillID);
            }
            else
            {
                aa += 1;
                Item_RideSkill[i].ShowEmpty();
            }
        }
        // When all three cells are empty, the row is hidden and Hide resets filledNum to 0.
        if (aa >= 3)
        {
            Hide();
        }
    }

    public void SetRefreshIcon(uint id)
    {
        for (int i = 0; i < filledNum; i++)
        {
            Item_RideSkill[i].SetIcon(id);
        }
    }

    public void SetRefreshRedTip()
    {
        for (int i = 0; i < filledNum; i++)
        {
            Item_RideSkill[i].SetRedTip();
        }
    }

    public void SetCheckList()
    {
        if (Item_RideSkill != null)
        {
            for (int i = 0; i < filledNum; i++)
            {
                Item_RideSkill[i].SetCheck();
            }
        }
    }

    /// <summary>
    /// With filledNum at 0, refresh calls do nothing until Setdata runs again.
    /// </summary>
    public void Hide()
    {
        Init();
        filledNum = 0;
        for (int i = 0; i < ItemMaxNum; i++)
        {
            Item_RideSkill[i].ShowEmpty();
        }
        this.gameObject.SetActive(false);
    }
}
