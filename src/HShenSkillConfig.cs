/*
 * Maps an XML configuration into plain serializable classes and adds linear lookups over the lists
 * it loads. HuaShenSkillConnection holds two lists filled from repeated Equip and Step elements.
 * GetHSStepInfo finds a step by StepLv, then asks that HuaShenStepPro for the entry whose Level
 * matches, so a cost record is reached by two keys in turn. HuaShenSkillEquip finds its own steps
 * by StepLv in the same way. Each lookup returns the first match in document order, or null when
 * nothing matches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;

[Serializable]
public class HuaShenSkillConnection
{
    /// <summary>
    /// XmlElement on a list means each Equip child sits directly under the owning element, with no
    /// wrapper element; the initializer leaves an empty list when none appear.
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute("Equip")]
    public List<HuaShenSkillEquip> HSSkillInfo = new List<HuaShenSkillEquip>();

    [System.Xml.Serialization.XmlElementAttribute("Step")]
    public List<HuaShenStepPro> HSSkillstepPro = new List<HuaShenStepPro>();
    /// <summary>
    /// The scan stops at the first HuaShenStepPro whose StepLv matches, even when that entry lacks
    /// the requested Level. A later entry with the same StepLv is never reached, and the result is
    /// then null.
    /// </summary>
    public HuaShenStepInfo GetHSStepInfo(int StepLv, int Level)
    {
        for (int i = 0; i < HSSkillstepPro.Count; i++)
        {
            if (HSSkillstepPro[i].StepLv == StepLv)
            {
                return HSSkillstepPro[i].GetHSStepInfoByLv(Level);
            }
        }
        return null;
    }
}
[Serializable]
public class HuaShenStepPro
{
    [System.Xml.Serialization.XmlAttributeAttribute("StepLv")]
    public int StepLv;
    [System.Xml.Serialization.XmlElementAttribute("Info")]
    public List<HuaShenStepInfo> HSSkillstepInfo = new List<HuaShenStepInfo>();
    public HuaShenStepInfo GetHSStepInfoByLv(int lv)
    {
        for (int i = 0; i < HSSkillstepInfo.Count; i++)
        {
            if (HSSkillstepInfo[i].HSSKillLevel == lv)
            {
                return HSSkillstepInfo[i];
            }
        }
        return null;
    }
}
[Serializable]
public class HuaShenStepInfo
{
    [System.Xml.Serialization.XmlAttributeAttribute("Level")]
    public int HSSKillLevel;

    [System.Xml.Serialization.XmlAttributeAttribute("CostNum")]
    public int HSSkillCount;

}
[Serializable]
public class HuaShenSkillEquip
{
    [System.Xml.Serialization.XmlAttributeAttribute("EquipType")]
    public int SkillEquipType;

    [System.Xml.Serialization.XmlElementAttribute("Step")]
    public List<HuaShenSkillEquipStep> HuaShenSkillstep = new List<HuaShenSkillEquipStep>();
    /// <summary>
    /// Uses the same first-match scan as the step lookups and returns the whole step entry; its
    /// SkillIDs attribute stays an unparsed string.
    /// </summary>
    public HuaShenSkillEquipStep GetHSSkillStepByStepLv(int lv)
    {
        for (int i = 0; i < HuaShenSkillstep.Count; i++)
        {
            if (HuaShenSkillstep[i].EquipStepLv == lv)
            {
                return HuaShenSkillstep[i];
            }
        }
        return null;
    }
}


[Serializable]
public class HuaShenSkillEquipStep
{
    [System.Xml.Serialization.XmlAttributeAttribute("StepLv")]
    public int EquipStepLv;

    [System.Xml.Serialization.XmlAttributeAttribute("SkillIDs")]
    public string HSSkillID;

}

[Serializable]
public class HSSkillInfo
{
    [System.Xml.Serialization.XmlAttributeAttribute("SkillID")]
    public int SkillID;

    [System.Xml.Serialization.XmlAttributeAttribute("SkillName")]
    public string SkillName;

    [System.Xml.Serialization.XmlAttributeAttribute("SkillNameText")]
    public int SkillNameText;

    [System.Xml.Serialization.XmlAttributeAttribute("Level")]
    public int SkillLevel;

    [System.Xml.Serialization.XmlAttributeAttribute("PvpType")]
    public int SkillType;

    [System.Xml.Serialization.XmlAttributeAttribute("IconName")]
    public string IconName;

    /// <summary>
    /// Because of the initializer, this field holds a default HSSkillEffect rather than null when
    /// no Info element is present.
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute("Info")]
    public HSSkillEffect HSSkilleff = new HSSkillEffect();
}

[Serializable]
public class HSSkillEffect
{
    [System.Xml.Serialization.XmlAttributeAttribute("StuffIndex")]
    public int HSSkillIndex;
    [System.Xml.Serialization.XmlAttributeAttribute("EffectType")]
    public string EffectType;
    [System.Xml.Serialization.XmlAttributeAttribute("EffectDesc")]
    public int EffectDescID;
    [System.Xml.Serialization.XmlAttributeAttribute("EffectParam")]
    public string EffectParam;
}
