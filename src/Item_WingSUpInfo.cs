/*
 * Fills one property row with a name, a current value, a marker sprite and an added value, then
 * activates the row. SetData and SetUpgradeData format both values through DataManager's addition
 * property helpers. SetMoreData prints raw integers, SetPercentageData appends a percent sign, and
 * SetCanNotDress shows zero for both values. Hide deactivates the row.
 */
using UnityEngine;

public class Item_WingSUpInfo : MonoBehaviour
{
    bool bInit = false;
    UILabel labName;
    GameObject objSpr;

    UILabel labCurValue;
    UILabel labAddValue;

    void InitComoponent()
    {
        if (bInit)
            return;
        bInit = true;

        labName = transform.FindChild("Label_Name").GetComponent<UILabel>();
        labCurValue = transform.FindChild("Label_Cur").GetComponent<UILabel>();
        labAddValue = transform.FindChild("Label_Add").GetComponent<UILabel>();
        objSpr = transform.FindChild("Sprite").gameObject;
    }

    public void SetCanNotDress(int proIndex)
    {
        InitComoponent();
        gameObject.SetActive(true);

        // Indices 6111 to 6117 take their name from the addition property table; any other index
        // is read as a plain string id.
        if (proIndex > 6110 && proIndex < 6118)
        {
            labName.text = UnitySingleton<DataManager>.Instance.GetAddtionProName(proIndex)+":";
        }
        else
        {
            labName.text = UnitySingleton<DataManager>.Instance.GetString(proIndex) + ":";
        }
        labCurValue.text = 0.ToString();
        // Here the marker shows even though the added value is 0.
        objSpr.SetActive(true);
        labAddValue.text = (0).ToString();
    }

    public void SetData(int proIndex, int curV, int AddV)
    {
        InitComoponent();
        gameObject.SetActive(true);

        labName.text = UnitySingleton<DataManager>.Instance.GetAddtionProName(proIndex) + ":";
        labCurValue.text = UnitySingleton<DataManager>.Instance.GetAddtionProValue(proIndex, curV);
        // The marker and the "+" text appear only for a positive added value, so AddV 5 shows "+"
        // and the formatted 5, while 0 or less leaves the label empty.
        objSpr.SetActive(AddV > 0);
        labAddValue.text = AddV <= 0 ? string.Empty : "+" + UnitySingleton<DataManager>.Instance.GetAddtionProValue(proIndex, AddV);
    }

    public void SetMoreData(int proIndex,int curV,int AddV)
    {
        InitComoponent();
        gameObject.SetActive(true);

        labName.text = UnitySingleton<DataManager>.Instance.GetString(proIndex) + ":";
        labCurValue.text = curV.ToString();
        objSpr.SetActive(AddV > 0);
        // Unlike SetData, the added value is printed even when it is 0 or negative, and it has no
        // "+".
        labAddValue.text = AddV.ToString();
    }

    public void SetPercentageData(int proIndex,float curV,float AddV)
    {
        InitComoponent();
        gameObject.SetActive(true);

        labName.text = UnitySingleton<DataManager>.Instance.GetString(proIndex)+":";
        labCurValue.text = curV.ToString() + "%";
        objSpr.SetActive(AddV > 0);
        // Example: curV 12.5 and AddV 2 show "12.5%" and "2%".
        labAddValue.text = AddV.ToString()+"%";
    }

    public void SetUpgradeData(int proIndex, int curV, int AddV)
    {
        InitComoponent();
        gameObject.SetActive(true);
        
        labName.text = UnitySingleton<DataManager>.Instance.GetAddtionProName(proIndex) + ":";
        labCurValue.text = UnitySingleton<DataManager>.Instance.GetAddtionProValue(proIndex, curV);
        objSpr.SetActive(AddV > 0);
        labAddValue.text = AddV <= 0 ? string.Empty : "+" + UnitySingleton<DataManager>.Instance.GetAddtionProValue(proIndex, AddV);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
