using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// The auction's buy types (data/config/XMLAuction.xml) and the lists its answers fill: the goods
/// on sale received (AuctionAllList) and those the buy tab shows (AuctionGoodsList), my goods on
/// sale and my log; and the adventures (data/config/XMLAdventure.xml).
/// </summary>
public partial class DataManager
{
    [ConfigFile("XMLAuction.xml")] public AuctionConfig auctionConfig;
    [ConfigFile("XMLAdventure.xml")] public AdventureConfig adventureConfig;

    public List<AuctionInfo> AuctionGoodsList = new List<AuctionInfo>();
    public List<AuctionInfo> AuctionAllList = new List<AuctionInfo>();
    public List<AuctionInfo> AuctionSellingList = new List<AuctionInfo>();
    public List<AuctionLogInfo> AuctionLogList = new List<AuctionLogInfo>();

    /// <summary>
    /// Where the bounty's monsters are sought: no config of recommended places here, so the monster of
    /// the current map whose level is nearest the player's; where the player stands when the map has none.
    /// </summary>
    public UnityEngine.Vector3 GetPlayerCurrRecommendPos()
    {
        MainPlayer main = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        if (main == null)
            return UnityEngine.Vector3.zero;
        UnityEngine.Vector3 pos = main.GetPosition();
        int gap = int.MaxValue;
        if (SceneManager.CurSceneInfo.Monster_Info != null)
            foreach (MonsterInfo m in SceneManager.CurSceneInfo.Monster_Info.Values)
            {
                MonsterBase mb = GetMonster(m.OrgName);
                if (mb != null && System.Math.Abs(mb.Level - main.byLevel) < gap)
                {
                    gap = System.Math.Abs(mb.Level - main.byLevel);
                    pos = SceneManager.CurSceneInfo.GetRealVec(m.X, m.Z);
                }
            }
        return pos;
    }
}

[XmlRoot("Auction")]
public class AuctionConfig
{
    [XmlElement("BuyInfo")] public AuctionBuyInfo BuyInfo;
}

/// <summary>The buy tab's types: a goods type (GoodsData.G_Type) and the string of its button.</summary>
public class AuctionBuyInfo
{
    [XmlElement("BuyType")] public List<AuctionBuyType> buyType = new List<AuctionBuyType>();
}

public class AuctionBuyType
{
    [XmlAttribute("Type")] public int Type;
    [XmlAttribute("StringID")] public int StringID;
}

[XmlRoot("Adventure")]
public class AdventureConfig
{
    [XmlElement("NPC")] public List<AdventureNPC> npcList = new List<AdventureNPC>();
}

/// <summary>An adventure's NPC: picture, name, level to start it, place and its star levels.</summary>
public class AdventureNPC
{
    [XmlAttribute("ID")] public int id;
    [XmlAttribute("Texture")] public string texture;
    [XmlAttribute("NameIndex")] public int nameIndex;
    [XmlAttribute("LevelLimit")] public int levellimit;
    [XmlAttribute("PlaceIndex")] public int placeIndex;
    [XmlElement("Star")] public List<NPCStarInfo> starList = new List<NPCStarInfo>();
}

/// <summary>A star level: the cohesion it takes and its rewards.</summary>
public class NPCStarInfo
{
    [XmlAttribute("Level")] public int level;
    [XmlAttribute("Cohesion")] public int cohesion;
    [XmlElement("Reward")] public List<AdventureReward> rewardList = new List<AdventureReward>();
}

public class AdventureReward
{
    [XmlAttribute("Index")] public int index;
    [XmlAttribute("Count")] public uint count;
}
