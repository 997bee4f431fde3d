using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>The arena: its levels by score (icon of each) and the rewards by rank.</summary>
[XmlRoot("Root")]
public class XMLArena : ScriptableObject
{
    [XmlElement("Levels")]
    public ArenaLevelSet arenaLevel = new ArenaLevelSet();
    [XmlElement("Rewards")]
    public ArenaRewardSet arenaReward = new ArenaRewardSet();
}

public class ArenaLevelSet
{
    [XmlElement("Level")]
    public List<ArenaLevel> arenaLevelList = new List<ArenaLevel>();
}

/// <summary>A level from MinScore on; the icon is shown by the fighters' names.</summary>
public class ArenaLevel
{
    [XmlAttribute("MinScore")]
    public int minScore;
    [XmlAttribute("Icon")]
    public string icon;
}

public class ArenaRewardSet
{
    [XmlElement("Reward")]
    public List<ArenaReward> arenaRewardList = new List<ArenaReward>();
}

/// <summary>The reward of the ranks MinRank to MaxRank: goods by template name.</summary>
public class ArenaReward
{
    [XmlAttribute("MinRank")]
    public int minRank;
    [XmlAttribute("MaxRank")]
    public int maxRank;
    [XmlElement("Goods")]
    public List<HeroGoods> goods = new List<HeroGoods>();
}
