/*
 * Fills one currency row with an icon, the held amount and the pending gain, finding its child
 * widgets once on first use.
 */
using UnityEngine;

public class Item_PsychicCurrency : MonoBehaviour
{
    private UISprite m_sprIcon;
    private UILabel m_labCur;
    private UILabel m_labAdd;

    private bool m_bInit = false;
    private void InitComponent()
    {
        if (m_bInit)
            return;
        m_bInit = true;

        m_sprIcon = transform.FindChild("SprIcon").GetComponent<UISprite>();
        m_labCur = transform.FindChild("Lab_Cur").GetComponent<UILabel>();
        m_labAdd = transform.FindChild("Lab_Add").GetComponent<UILabel>();
    }

    public void SetData(int nCur, int nAdd, string strIconName)
    {
        InitComponent();

        m_sprIcon.spriteName = strIconName;
        m_labCur.text = nCur.ToString();
        // A gain of 0 shows nothing, while 12 shows "+12".
        m_labAdd.text = nAdd != 0 ? "+" + nAdd.ToString() : string.Empty;
    }
}
