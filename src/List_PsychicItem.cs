/*
 * Feeds one row of Item_Psychic slots from a list of goods, filling slots in order and blanking
 * the rest.
 */
using UnityEngine;
using System.Collections.Generic;

public class List_PsychicItem : MonoBehaviour
{
    private Item_Psychic[] m_arrItemData;

    private bool m_bInitComponent = false;

    private void InitComponent()
    {
        if (m_bInitComponent)
            return;
        m_bInitComponent = true;

        // The slot array is collected once, and its order decides which slot gets which list
        // entry.
        m_arrItemData = transform.GetComponentsInChildren<Item_Psychic>();
    }

    public void SetData(List<Goods> listPsychicID, GoodsPosType posType)
    {
        InitComponent();

        if (listPsychicID == null || listPsychicID.Count == 0)
        {
            SetEmpty();
            return;
        }

        // With 8 slots and 5 goods, slots 0 to 4 are filled and slots 5 to 7 are emptied.
        for (int i = 0; i < m_arrItemData.Length; i++)
        {
            if (i < listPsychicID.Count)
            {
                m_arrItemData[i].SetData(listPsychicID[i], posType);
            }
            else
                m_arrItemData[i].SetEmpty();
        }
    }

    public void _OnClick(Goods gds)
    {

    }

    public void SetEmpty()
    {
        InitComponent();

        for (int i = 0; i < m_arrItemData.Length; i++)
            m_arrItemData[i].SetEmpty();
    }
}
