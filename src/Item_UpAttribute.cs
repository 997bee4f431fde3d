/*
 * Shows one attribute row with its name, its current value and, unless maxed, the next value
 * behind an arrow. Rows where both values are zero are hidden.
 */
using UnityEngine;

public class Item_UpAttribute : MonoBehaviour
{
    private UILabel m_labCurValue;
    private UILabel m_labNextValue;
    private UILabel m_labPropName;
    private GameObject m_goArrow;

    private bool m_bInit = false;
    private void InitComponent()
    {
        if (m_bInit)
            return;
        m_bInit = true;

        m_labCurValue = transform.FindChild("LabValue").GetComponent<UILabel>();
        m_labNextValue = transform.FindChild("LabNextValue").GetComponent<UILabel>();
        m_labPropName = transform.FindChild("_LabAttributeName").GetComponent<UILabel>();
        m_goArrow = transform.FindChild("spr_jt").gameObject;
    }

    public void SetData(int nType, int nValue, int nNextValue, bool bMax)
    {
        InitComponent();

        // The name is set before the zero check, so a hidden row still carries its attribute name.
        m_labPropName.text = UnitySingleton<DataManager>.Instance.GetAddtionProName(nType);

        if (nValue == 0 && nNextValue == 0)
        {
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(true);
            m_labCurValue.text = nValue.ToString();
            // Example: 120 at max shows "120(MAX)" with no arrow; otherwise 120 and 150 show side
            // by side with the arrow.
            if (bMax)
            {
                m_labNextValue.text = string.Empty;
                m_labCurValue.text += "(MAX)";
                m_goArrow.SetActive(false);
            }
            else
            {
                m_labNextValue.text = nNextValue.ToString();
                m_goArrow.SetActive(true);
            }
        }
    }
}
