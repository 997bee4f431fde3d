/*
 * Shows, for each devil-seal currency, the amount held and what the current decomposition
 * selection would add. SetData sizes the wrap list from UIPsychicSystem.s_arrDvilSealed, and
 * OnInitItem fills each row.
 */
using UnityEngine;

public class DecomposePreview : MonoBehaviour
{
    private UIMyWrapContent m_uiWrap;

    private bool m_bInit = false;
    private void InitComponent()
    {
        if (m_bInit)
            return;
        m_bInit = true;

        m_uiWrap = transform.FindChild("Panel").GetComponent<UIMyWrapContent>();
        m_uiWrap.onInitializeItem = OnInitItem;
    }
    public void Show()
    {
        this.InitComponent();
        this.SetData();

        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    private void SetData()
    {
        // Four seals give minIndex -3, so real indices run 0 to -3 and map to rows 0 to 3.
        m_uiWrap.minIndex = -UIPsychicSystem.s_arrDvilSealed.Length + 1;
        m_uiWrap.MyUpdate();
    }

    private void OnInitItem(GameObject goItem, int nWrapIndex, int nRealIndex)
    {
        int nAbsIndex = Mathf.Abs(nRealIndex);

        if (nAbsIndex > UIPsychicSystem.s_arrDvilSealed.Length - 1)
        {
            goItem.SetActive(false);
            return;
        }

        goItem.SetActive(true);

        // Row i is currency xingu1 + i, the same type AddFJItem totals for SealID i + 1.
        int nItemType = (int)EMoneyList.xingu1 + nAbsIndex;
        uint nCur = GameCurrency.GetCurrency((EMoneyList)nItemType);
        int nAdd = UIPsychicDecompose.GetSelectCurrencyByType(nItemType);

        string strIconName = GameCurrency.GetCurrencyIcon(nItemType);

        goItem.GetComponent<Item_PsychicCurrency>().SetData((int)nCur, nAdd, strIconName);
    }
}
