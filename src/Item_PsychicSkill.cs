/*
 * Renders one skill slot: the icon, a level label colored by whether the summed psychic level
 * reaches the skill's unlock level, a lock icon, and a check mark when this skill is the one
 * selected in UIPsychicSkill.
 */
using UnityEngine;

public class Item_PsychicSkill : MonoBehaviour
{
    private UISprite m_sprSkillIcon;
    private UILabel m_labLevel;
    private GameObject m_goCheck;
    private GameObject m_goLock;
    private SkillOne skillInfo;

    /// <summary>
    /// Taken from the DataManager skill record so that SetCheck can compare it with
    /// UIPsychicSkill.s_nCurSelectedSkillID.
    /// </summary>
    public int m_nSkillID;

    private bool m_bInit = false;
    private void InitComponent()
    {
        if (m_bInit)
            return;
        m_bInit = true;

        m_sprSkillIcon      = transform.FindChild("sprIcon").GetComponent<UISprite>();

        m_labLevel          = transform.FindChild("LabLevel").GetComponent<UILabel>();

        m_goCheck           = transform.FindChild("Check").gameObject;

        m_goLock            = transform.FindChild("sprLock").gameObject;
    }

    public void SetData(int nLevelSum, PsychicSkill skillConfig)
    {
        InitComponent();

        skillInfo = UnitySingleton<DataManager>.Instance.GetSkillByID(skillConfig.nSkillID);
        m_nSkillID = skillInfo.SKILL_ID;

        m_sprSkillIcon.spriteName = skillConfig.nIconName;

        string strPsychicLevel;
        // Example: a sum of 8 against unlock level 10 shows a red 8 with the lock, and a sum of 10
        // or more shows green without it.
        if(nLevelSum < skillConfig.nPsychicUnLockLevel)
        {
            strPsychicLevel = MyColor.SetColor(nLevelSum.ToString(), EMyColor.Red);
            m_goLock.SetActive(true);
        }
        else
        {
            strPsychicLevel = MyColor.SetColor(nLevelSum.ToString(), EMyColor.Green);
            m_goLock.SetActive(false);

        }
        m_labLevel.text = UnitySingleton<DataManager>.Instance.Format(5600061, strPsychicLevel, skillConfig.nPsychicUnLockLevel);

        SetCheck();
    }

    /// <summary>
    /// Reads only m_nSkillID, so it can refresh the mark after the selection changes, as long as
    /// SetData ran first.
    /// </summary>
    public void SetCheck()
    {
        m_goCheck.SetActive(m_nSkillID == UIPsychicSkill.s_nCurSelectedSkillID);
    }
}
