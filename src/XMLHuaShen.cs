/*
 * Holds the HuaShen table from XML and the lookups that walk it. A step level selects a
 * HuashenRoot, whose position rows are then searched by equipment type. Skill steps come from the
 * first SkillConnection entry, and skill details are found by SkillID.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;


[System.Serializable]
[XmlRoot("Root")]
public class XMLHuaShen:ScriptableObject
{
    [XmlElement("HuaShen")]
    public List<HuashenRoot> huaShen = new List<HuashenRoot>();

    [XmlElement("SkillConnection")]
    public List<HuaShenSkillConnection> skillConnection = new List<HuaShenSkillConnection>();

    [XmlElement("SkillInfo")]
    public List<HSSkillInfo> huaShenSkillInfo = new List<HSSkillInfo>();

    public HuashenRoot GetHuaShenByStepLv(int lv) {
        for (int i = 0; i < huaShen.Count; i++) {
            if(huaShen[i].StepLv == lv) {
                return huaShen[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Two-stage lookup: it returns null when no root has StepLv lv, or when that root has no row
    /// for pos.
    /// </summary>
    public HuaShenPosInfo GetHuaShenPosInfo(int lv,int pos) {
        var t_hs = GetHuaShenByStepLv(lv);
        if (t_hs != null)
            return t_hs.GetHuaShenPosInfo(pos);

        return null;
    }

    public HuaShenSkillEquipStep GetHSSkillStep(int equipType,int lv) {
        // Only skillConnection[0] is searched, so the list must hold at least one entry or the
        // indexing throws ArgumentOutOfRangeException. Null is returned when no SkillEquipType
        // matches.
        for (int i = 0; i < skillConnection[0].HSSkillInfo.Count; i++) {
            if(skillConnection[0].HSSkillInfo[i].SkillEquipType == equipType) {
                return skillConnection[0].HSSkillInfo[i].GetHSSkillStepByStepLv(lv);
            }
        }
        return null;
    }

    public HSSkillInfo GetHSSkillInfoByID(int id) {
        for (int i = 0; i < huaShenSkillInfo.Count; i++) {
            if(huaShenSkillInfo[i].SkillID == id) {
                return huaShenSkillInfo[i];
            }
        }
        return null;
    }
}

[System.Serializable]
public class HuashenRoot
{
    [XmlAttribute("StepLv")]
    public int StepLv;
    [XmlAttribute("StarLv")]
    public uint StarLv;

    [XmlElement("PosInfo")]
    public List<HuaShenPosInfo> huaShenPosInfo = new List<HuaShenPosInfo>();

    public HuaShenPosInfo GetHuaShenPosInfo(int pos) {
        for (int i = 0; i < huaShenPosInfo.Count; i++) {
            // The pos argument is compared with EquipType, so callers pass an equipment type; the
            // first match wins.
            if(huaShenPosInfo[i].EquipType == pos)
            {
                return huaShenPosInfo[i];
            }
        }
        return null;
    }
}
