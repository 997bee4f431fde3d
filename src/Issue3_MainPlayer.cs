using System.Collections.Generic;

/// <summary>
/// A player (smallest version, written for issue 3 with the members its files read; the lead
/// reconciles it with the Player of issue 4).
/// </summary>
public class Player : Role
{
    public byte byOccupation;
    /// <summary>Property points not spent yet.</summary>
    public ulong SurplusPropPoint;

    readonly ulong[] fightProperties = new ulong[4];

    public ulong GetPlayerFightProperty(FightShapePropType type)
    {
        return fightProperties[(int)type];
    }
}

/// <summary>
/// The player of this client (smallest version, written for issue 3 with the members its files read;
/// the lead reconciles it with the MainPlayer of issue 4).
/// </summary>
public class MainPlayer : Player
{
    public int SHLevel;
    public ulong m_VipTime;
    public ulong CurExp;
    public int CarriageQuestGID;
    public int CarriageQuestQID;

    /// <summary>The player's goods.</summary>
    public List<Goods> Package = new List<Goods>();
    /// <summary>Script values the server keeps for the player, by name.</summary>
    public Dictionary<string, int> IntData = new Dictionary<string, int>();
    /// <summary>Element runes owned, and those not inlaid.</summary>
    public List<PlayerYsRuneInfo> YsRunes = new List<PlayerYsRuneInfo>();
    public List<PlayerYsRuneInfo> YsFuShiBeiPack = new List<PlayerYsRuneInfo>();

    public ulong GetCurExp()
    {
        return CurExp;
    }

    public int GetIntData(string key)
    {
        int value;
        return key != null && IntData.TryGetValue(key, out value) ? value : 0;
    }

    /// <summary>How many of one goods template the package holds.</summary>
    public int GetSameGoodsNum(int goodIndex)
    {
        int count = 0;
        foreach (Goods goods in Package)
            if (goods.GoodIndex == goodIndex)
                count += goods.Amount;
        return count;
    }

    public List<PlayerYsRuneInfo> GetYsFuShiBeiPack()
    {
        return YsFuShiBeiPack;
    }

    /// <summary>The rune with this id, or an empty one (RuneID 0).</summary>
    public PlayerYsRuneInfo GetmyYsRuneInfoByID(uint id)
    {
        foreach (PlayerYsRuneInfo rune in YsRunes)
            if (rune.RuneID == id)
                return rune;
        return new PlayerYsRuneInfo();
    }
}
