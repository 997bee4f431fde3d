/*
 * Shows up to three skill slots in one row, found on first use as the children Item_SKill_1 to
 * Item_SKill_3. Configs beyond three are ignored, and slots without a config are hidden.
 */
using UnityEngine;
using System.Collections.Generic;

public class List_PsychicSkillItem : MonoBehaviour
{
    Item_PsychicSkill[] arrSkillItem;
    int m_nRow;

    private bool m_bInit = false;
    private void InitComponent()
    {
        if (m_bInit)
            return;
        m_bInit = true;


        arrSkillItem            = new Item_PsychicSkill[3];
        for (int i = 0; i < arrSkillItem.Length; i++)
        {
            arrSkillItem[i]     = transform.FindChild("Item_SKill_" + (i + 1)).GetComponent<Item_PsychicSkill>();
        }
    }

    public void SetData(int nLevelSum, List<PsychicSkill> listSkillConfig, int nRow)
    {
        InitComponent();

        m_nRow = nRow;
        // The row is reactivated here because SetEmpty hides the whole row object.
        gameObject.SetActive(true);

        for (int i = 0; i < arrSkillItem.Length; i++)
        {
            // With two configs, slots 0 and 1 show and slot 2 is hidden.
            if (i >= listSkillConfig.Count)
            {
                arrSkillItem[i].gameObject.SetActive(false);
            }
            else
            {
                arrSkillItem[i].gameObject.SetActive(true);
                arrSkillItem[i].SetData(nLevelSum, listSkillConfig[i]);
            }
        }
    }

    public void SetEmpty()
    {
        gameObject.SetActive(false);
    }
}
