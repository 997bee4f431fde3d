using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>The goods templates file: GoodAttr rows (GoodsData) under a Goods root.</summary>
[XmlRoot("Goods")]
public class GoodsTable
{
    [XmlElement("GoodAttr")]
    public List<GoodsData> goods = new List<GoodsData>();
}

/// <summary>
/// The goods templates, loaded at start from data/goods.xml; GetGoods looks one up by index or name.
/// Other members come with the screens that use them (partial).
/// </summary>
public partial class GoodsManager : UnitySingleton<GoodsManager>
{
    Dictionary<int, GoodsData> byIndex = new Dictionary<int, GoodsData>();
    Dictionary<string, GoodsData> byName = new Dictionary<string, GoodsData>();

    public static string GoodsPath
    {
        get { return Path.Combine(App.DataPath, "goods.xml"); }
    }

    void Awake()
    {
        Load();
    }

    /// <summary>(Re)reads data/goods.xml; each template's property indexes are built from its rows.</summary>
    public void Load()
    {
        byIndex = new Dictionary<int, GoodsData>();
        byName = new Dictionary<string, GoodsData>();
        GoodsTable table = DataManager.LoadXml<GoodsTable>(GoodsPath);
        if (table == null)
            return;
        foreach (GoodsData data in table.goods)
        {
            data.additionIndex = new Dictionary<EGOODS_ADDON_PRO, PropertyBase>();
            foreach (PropertyBase p in data.addInfo)
                data.additionIndex[(EGOODS_ADDON_PRO)p.Type] = p;
            data.enchantAddIndex = new Dictionary<EGOODS_ADDON_PRO, EnchantInfo>();
            foreach (EnchantInfo e in data.enchantInfo)
                data.enchantAddIndex[(EGOODS_ADDON_PRO)e.type] = e;
            byIndex[data.GoodIndex] = data;
            if (!string.IsNullOrEmpty(data.GoodsName))
                byName[data.GoodsName] = data;
        }
        Debug.Log("data: " + byIndex.Count + " goods templates");
    }

    public int Count
    {
        get { return byIndex.Count; }
    }

    /// <summary>The template with this index, or null.</summary>
    public GoodsData GetGoods(long goodIndex)
    {
        GoodsData data;
        return goodIndex >= int.MinValue && goodIndex <= int.MaxValue && byIndex.TryGetValue((int)goodIndex, out data) ? data : null;
    }

    /// <summary>The template with this name (its OrigName), or null.</summary>
    public GoodsData GetGoods(string orgName)
    {
        GoodsData data;
        return orgName != null && byName.TryGetValue(orgName, out data) ? data : null;
    }
}
