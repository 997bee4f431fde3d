/*
 * Fills a skill detail panel from an SSskillInfos, covering icon, name, description, help text and
 * level, with each text looked up by its string ID. A null argument returns before anything is
 * touched, leaving the panel neither filled nor shown.
 */
using UnityEngine;

public class UISkillShow : MonoBehaviour
{
    UILabel labDesc;
    UISprite sprIcon;
    bool bInit = false;
    UILabel LabSkillLv;
    UILabel labDescHelp;
    UILabel labSkillName;
    void Init()
    {
        if (bInit)
            return;
        bInit = true;
        sprIcon = transform.FindChild("spr_Icon").GetComponent<UISprite>();
        labSkillName = transform.FindChild("Lab_name").GetComponent<UILabel>();
        labDesc = transform.FindChild("Lab_state").GetComponent<UILabel>();
        labDescHelp = transform.FindChild("Lab_shuoming").GetComponent<UILabel>();
        LabSkillLv = transform.FindChild("Lab_lv").GetComponent<UILabel>();
    }
    public void SetData(SSskillInfos skillI)
    {
        if (skillI == null)
            return;
        Init();
        sprIcon.spriteName = skillI.skillIcon;
        labSkillName.text = DataManager.Instance.GetString(skillI.skillLanID);
        labDesc.text = DataManager.Instance.GetString(skillI.skillDescID);
        labDescHelp.text = DataManager.Instance.GetString(skillI.skillHelpDesc);
        // Level 5 displays as "Lv.5".
        LabSkillLv.text = "Lv."+skillI.skillLv;

        gameObject.SetActive(true);
    }
    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
