using System.Collections.Generic;

/// <summary>A divine creature's equipment piece as the player has it (from MSGS2C_MA_INFO).</summary>
public class SSEquipServer
{
    public uint EquipID;
    public uint baseIndex;
    public uint intensifyLevel;
    public int EquipGrade;
    public int EquipPos;
    /// <summary>The creature wearing it; 0 in the bag.</summary>
    public uint SSID;
    /// <summary>The properties it rolled.</summary>
    public List<PropertyBase> pro = new List<PropertyBase>();

    public bool IsEquip
    {
        get { return SSID > 0; }
    }

    public SSEquipServer(MAEquipData data)
    {
        EquipID = data.nID;
        baseIndex = data.nGoodsIndex;
        intensifyLevel = data.nIntensify;
        EquipGrade = data.nGrade;
        EquipPos = data.nPos;
        SSID = data.nMAID;
        if (data.pros != null)
            foreach (MAEquipProData p in data.pros)
                pro.Add(new PropertyBase { Type = p.nType, Value = p.nValue });
    }
}
