/*
 * Shows a skill's details for the ID placed in the static SkillD before the window opens. Show
 * caches the labels once, then fills name, icon, source, tips and description from the skill's
 * configuration and string table. Hide resets SkillD to 0.
 */
using UnityEngine;

public class UISkillPreview : UIWindow
{
    public static int SkillD = 0;

    private UILabel labName;
    private UILabel labFrom;
    private UILabel labNature;
    private UILabel labTips;
    private UISprite sprIcon;
    private bool bInit;
    
    private void Init()
    {
        if (bInit)
            return;
        bInit = true;
        var item_skill = transform.FindChild("Item_SKil");
        sprIcon = item_skill.transform.FindChild("sprIcon").GetComponent<UISprite>();
        labName = item_skill.transform.FindChild("LabEName").GetComponent<UILabel>();
        labFrom = item_skill.transform.FindChild("LabSName").GetComponent<UILabel>();
        labNature = this.transform.FindChild("Lab_nature").GetComponent<UILabel>();
        labTips = this.transform.FindChild("Lab_Tips").GetComponent<UILabel>();
    }

    public override void Hide()
    {
        // Clearing the ID means a Show without a fresh SkillD looks up ID 0.
        SkillD = 0;
        base.Hide();
    }

    public override void Show()
    {
        Init();
        ShowSkillInfo(SkillD);
        base.Show();
    }

    void ShowSkillInfo(int ID)
    {
        SkillOne theSkill = UnitySingleton<DataManager>.Instance.GetSkillByID(ID);
        // An unknown ID logs and returns, but Show still opens the window with the labels of the
        // previously shown skill.
        if (theSkill == null)
        {
            Debug.LogError("未找到该技能的配置，技能ID：" + ID);
            return;
        }

        this.labName.text = UnitySingleton<DataManager>.Instance.GetString(theSkill.SkillName);
        this.sprIcon.spriteName = theSkill.IconName;
       
        this.labFrom.text = UnitySingleton<DataManager>.Instance.GetString(theSkill.SkillFName);
       
        this.labTips.text = UnitySingleton<DataManager>.Instance.GetString(theSkill.MedalLvStringID);
        
        // The first level's description is a format string filled from DescInfo split on the
        // full-width comma: DescInfo "10，20" supplies {0} = "10" and {1} = "20".
        labNature.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(theSkill.skilllvSet.skill_lv[0].LevelDesc), theSkill.skilllvSet.skill_lv[0].DescInfo.Split('，'));
    }
}
