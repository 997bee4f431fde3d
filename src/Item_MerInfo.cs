/*
 * Fills one row of mercenary battle info in one of two modes, chosen by SetData's first argument.
 * Mode 0 shows race, name and an HP slider, and mode 1 shows damage dealt and its share of the
 * maximum damage. Icon and level are shown in both modes.
 */
using UnityEngine;

public class Item_MerInfo : MonoBehaviour {
    bool bInit;
    public int TheID;
    public float hpratio;//血量比率
    public long damagevalue;//伤害量值
    /// <summary>
    /// Holds the maximum damage passed to SetData, used as the divisor for the percentage.
    /// </summary>
    public long maxdamageratio;//最大伤害量值

    UISprite Spr_Icon;
    UILabel Lab_Lv;
    UILabel Lab_Type;
    UILabel Lab_Name;
    UISlider Slider_Hp;
    UILabel Lab_ProportionValue;
    UILabel Lab_AmountValue;

    void Init()
    {
        if(bInit){return;}
        
        bInit = true;
        Spr_Icon= transform.FindChild("Spr_Icon").GetComponent<UISprite>();
        Lab_Lv = transform.FindChild("Lab_Lv").GetComponent<UILabel>();
        Lab_Type = transform.FindChild("Lab_Type").GetComponent<UILabel>();
        Lab_Name = transform.FindChild("Lab_Name").GetComponent<UILabel>();
        Slider_Hp = transform.FindChild("Slider_Hp").GetComponent<UISlider>();
        Lab_ProportionValue = transform.FindChild("Lab_ProportionValue").GetComponent<UILabel>();
        Lab_AmountValue = transform.FindChild("Lab_AmountValue").GetComponent<UILabel>();
    }
    public void SetData(int i, 
        int ID, string icon, int lv, int type, string name, float hpratiovalue, long damage, long maxdamage)
    {

        Init();
        TheID = ID;
        Spr_Icon.spriteName = icon;
        Lab_Lv.text = "Lv:"+lv;
        hpratio = hpratiovalue;
        damagevalue = damage;
        maxdamageratio = maxdamage;

        Lab_Type.text = UnitySingleton<DataManager>.Instance.GetString(UIArena_Mercenary.Mer_Race[type]);
        Lab_Name.text = name;
        Slider_Hp.value = hpratio;
        // Zero damage is shown as a plain 0; other amounts go through Helper.GetNumShowString.
        Lab_AmountValue.text = damagevalue != 0 ? Helper.GetNumShowString((ulong)damagevalue,2) : 0.ToString();
        float MathRatio = (float)damagevalue / (float)maxdamageratio;//计算占比
        // The share is truncated to a whole percent, e.g. 333 of 1000 gives 33.3 and shows 33%.
        MathRatio = (int)(MathRatio * 100);
        // When the maximum is 0, the computed ratio is ignored and 0% is shown.
        Lab_ProportionValue.text = maxdamageratio != 0 ? MathRatio.ToString() + "%" : 0.ToString()+"%";

        Spr_Icon.gameObject.SetActive(true);
        Lab_Lv.gameObject.SetActive(true);
        // Other values of i hide all five of these widgets.
        Lab_Type.gameObject.SetActive(i == 0);
        Lab_Name.gameObject.SetActive(i == 0);
        Slider_Hp.gameObject.SetActive(i == 0);
        Lab_ProportionValue.gameObject.SetActive(i == 1);
        Lab_AmountValue.gameObject.SetActive(i == 1);
        Show();
    }

    void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
