/*
 * Fills one row of a stage attribute list with a localized attribute name, its current value and,
 * when a next-stage value exists, that value shown as a bonus. SetData first resolves the row's
 * child labels and sprite once through InitComponent. It then formats each value through
 * DataManager's addition info, cutting float-type values to two decimals and adding a percent sign
 * where the info asks for it. The name label comes from the next-stage type when one is given, and
 * from the current type otherwise.
 */
using UnityEngine;

public class StageAttributeItem : MonoBehaviour {

    private UILabel m_labName;
    private UILabel m_labCurValue;
    private UILabel m_labAddValue;
    private GameObject m_goSprite;
    private bool m_IsInitComponent = false;

    /// <summary>
    /// Finds the child labels and sprite by fixed child names under this transform; after the first
    /// call it returns at once, so SetData can call it every time.
    /// </summary>
    private void InitComponent() {
        if (m_IsInitComponent) {
            return;
        }
        m_IsInitComponent = true;

        m_labName = transform.FindChild("Label_Name").GetComponent<UILabel>();
        m_labCurValue = transform.FindChild("Label_Cur").GetComponent<UILabel>();
        m_labAddValue = transform.FindChild("Label_Add").GetComponent<UILabel>();
        m_goSprite = transform.FindChild("Sprite").gameObject;
    }

    public void SetData(GodTreeStageProperty propertyInfo, GodTreeStageProperty nextPropertyInfo) {
        InitComponent();
        float fValue = 0;
        float fAddValue = 0;
        if (propertyInfo != null) {
            AddtionCInfo info = UnitySingleton<DataManager>.Instance.GetAddtionInfo(propertyInfo.type);
            if (info.isFloatData == 1) {
                fValue = UnitySingleton<DataManager>.Instance.GetAddtionValueFloat(propertyInfo.type,propertyInfo.value);
                // Multiplying by 100, casting to int and dividing back cuts the value toward zero
                // at two decimals, with no rounding: 12.3456 becomes 1234 and then 12.34, and
                // -1.239 becomes -1.23.
                fValue = (int)(fValue*100);
                fValue = fValue / 100;
            }
            else {
                // Non-float attributes show their raw stored value.
                fValue = propertyInfo.value;
            }
            string strValueShow =fValue.ToString();
            if (info != null) {
                if (info.ShowPercent == 1) {
                    strValueShow = strValueShow + "%";
                }
            }
            m_labCurValue.text = strValueShow;
        }
        else {
            // With no current property the row shows a plain 0 without any percent sign.
            m_labCurValue.text = "0";
        }

        if (nextPropertyInfo != null) {
            // The arrow sprite and the bonus label are shown only when a next-stage property
            // exists; the else branch hides both.
            m_goSprite.SetActive(true);
            m_labAddValue.gameObject.SetActive(true);
            AddtionCInfo info = UnitySingleton<DataManager>.Instance.GetAddtionInfo(nextPropertyInfo.type);
            if (info != null && info.isFloatData == 1) {
                fAddValue = UnitySingleton<DataManager>.Instance.GetAddtionValueFloat(nextPropertyInfo.type,nextPropertyInfo.value);
                fAddValue = (int)(fAddValue * 100);
                fAddValue = fAddValue / 100;
            }
            else {
                fAddValue = nextPropertyInfo.value;
            }
            string strAddShow = fAddValue.ToString();
            if (info.ShowPercent == 1) {
                strAddShow = strAddShow + "%";
            }
            m_labName.text = UnitySingleton<DataManager>.Instance.GetString(UnitySingleton<DataManager>.Instance.GetAddtionInfo(nextPropertyInfo.type).NameIndex)+":";
            // The bonus label shows the next-stage value itself rather than a difference, so 5
            // with ShowPercent set reads "+5%".
            m_labAddValue.text = "+" + strAddShow;
        }
        else {
            m_goSprite.SetActive(false);
            m_labAddValue.gameObject.SetActive(false);
            // With no next stage, the name is taken from the current property's type.
            m_labName.text = UnitySingleton<DataManager>.Instance.GetString(UnitySingleton<DataManager>.Instance.GetAddtionInfo(propertyInfo.type).NameIndex) + ":";
        }
    }



}
