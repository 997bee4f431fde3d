using System.Collections.Generic;

/// <summary>The player's heroes (YB): what the hero house screens read, kept in myPlayerYBSystem.</summary>
public partial class Player
{
    public PlayerYBSystem myPlayerYBSystem = new PlayerYBSystem();

    /// <summary>The skills a hero gains at a level (its LevelInfo's SkillIDs).</summary>
    public class YBSKills
    {
        public int lv;
        public string skills;

        public YBSKills(int lv, string skills)
        {
            this.lv = lv;
            this.skills = skills;
        }
    }

    /// <summary>The hero's level; 0 for a hero not owned.</summary>
    public int GetPlayerYBLevelByHeroID(int heroID)
    {
        YBHeroClientData hero = myPlayerYBSystem.GetHero(heroID, false);
        return hero == null ? 0 : hero.heroLv;
    }

    public long GetPlayerYBLvExpByHeroID(int heroID)
    {
        YBHeroClientData hero = myPlayerYBSystem.GetHero(heroID, false);
        return hero == null ? 0 : hero.heroExp;
    }

    /// <summary>The skills an owned hero has unlocked: those of its levels up to its own; null for a hero not owned.</summary>
    public List<int> GetPlayerYBSkillByHeroID(int heroID)
    {
        int lv = GetPlayerYBLevelByHeroID(heroID);
        HeroInfo info = UnitySingleton<DataManager>.Instance.GetYBByID(heroID);
        if (lv == 0 || info == null)
            return null;
        List<int> skills = new List<int>();
        foreach (HeroLevelInfo level in info.heroLevelInfos)
        {
            if (level.Level > lv || string.IsNullOrEmpty(level.skillIDs))
                continue;
            foreach (string s in level.skillIDs.Split(','))
            {
                int id;
                if (int.TryParse(s, out id) && !skills.Contains(id))
                    skills.Add(id);
            }
        }
        return skills;
    }

    /// <summary>1 when the hero's sanctuary book is active, else 0.</summary>
    public int GetPlayerYBShengDianState(int heroID)
    {
        YBHeroClientData hero = myPlayerYBSystem.GetHero(heroID, false);
        return hero == null ? 0 : hero.bookState;
    }

    /// <summary>The ids of the heroes owned.</summary>
    public List<int> GetPlayerYBIDHad()
    {
        return new List<int>(myPlayerYBSystem.dicYBHeros.Keys);
    }

    public int GetPlayerYBCmapLv()
    {
        return myPlayerYBSystem.cmapLv;
    }

    public ulong GetPlayerYBCmapExp()
    {
        return myPlayerYBSystem.cmapExp;
    }

    /// <summary>True when some hero achievement has a reward to claim.</summary>
    public bool GetPlayerYBAchieventState()
    {
        return myPlayerYBSystem.achieveStates.ContainsValue(1);
    }

    /// <summary>An achievement's state (0 not reached, 1 to claim, 2 claimed); task ids are unique over the tabs.</summary>
    public int GetPlayerYBAchieventState(int type, int taskID)
    {
        int state;
        return myPlayerYBSystem.achieveStates.TryGetValue(taskID, out state) ? state : 0;
    }

    /// <summary>A goods of the bag with this template name, or null.</summary>
    public Goods GetGoods(string orgName)
    {
        return Package.Find(g => !g.IsEquip && g.OrgName == orgName);
    }
}
