/// <summary>The transformation (huashen) lookups: awaken costs by step, slot and star, skills, suits.</summary>
public partial class DataManager
{
    [ConfigFile("XMLSuitConfig.xml")] public XMLSuitConfig suitConfig;

    /// <summary>The awaken row of an equip slot at a step and star level, or null.</summary>
    public HuaShenPosInfo GetHuaShenPosInfo(int stepLv, int equipType, int starLv)
    {
        if (huaShenConfig != null)
            foreach (HuashenRoot hs in huaShenConfig.huaShen)
                if (hs.StepLv == stepLv && hs.StarLv == starLv)
                    return hs.GetHuaShenPosInfo(equipType);
        return null;
    }

    /// <summary>The skills an equip slot may take at a step, or null.</summary>
    public HuaShenSkillEquipStep GetHSSkillStep(int equipType, int stepLv)
    {
        return huaShenConfig == null || huaShenConfig.skillConnection.Count == 0 ? null : huaShenConfig.GetHSSkillStep(equipType, stepLv);
    }

    /// <summary>The cost of a skill level at a step, or null.</summary>
    public HuaShenStepInfo GetHSSkillStepByStepLv(int stepLv, int level)
    {
        return huaShenConfig == null || huaShenConfig.skillConnection.Count == 0 ? null : huaShenConfig.skillConnection[0].GetHSStepInfo(stepLv, level);
    }

    public HSSkillInfo GetHSSkillByID(int id)
    {
        return huaShenConfig == null ? null : huaShenConfig.GetHSSkillInfoByID(id);
    }

    public SuitInfo GetSuitInfoByID(int id)
    {
        if (suitConfig != null && id > 0)
            foreach (SuitInfo s in suitConfig.suits)
                if (s.ID == id)
                    return s;
        return null;
    }
}
