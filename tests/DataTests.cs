/*
 * Checks the data layer against the files it reads. It checks that every config field is set after
 * start, that string and goods ids are unique and present, and that psychic level tables agree
 * with the goods rows. It also covers string formatting, reloading after the files change, and
 * goods templates with their derived texts. Most tests call Data(), which resets the engine and
 * builds the managers and a main player. Tests that read the XML directly compare its rows and ids
 * with what the managers hold. The loading test points App.DataPath at a temporary copy and must
 * restore it, because every later Data() call reads from that path.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The data the program loads at start: configs, strings, goods templates.</summary>
public class DataTests
{
    /// <summary>The managers as App makes them, without a server, and a main player of occupation 1 at level 35.</summary>
    internal static DataManager Data()
    {
        // Reset runs first so the singletons below start from a reset engine, not from an earlier
        // test's managers or player.
        Engine.Reset();
        DataManager data = UnitySingleton<DataManager>.Instance;
        // The goods manager is touched only so it exists before any test asks for goods; the
        // instance is not kept.
        _ = UnitySingleton<GoodsManager>.Instance;
        MainPlayer player = UnitySingleton<PlayerManager>.Instance.CreateMainPlayer();
        player.byOccupation = 1;
        // The experience pill's description is read at this level; GoodsTemplatesFromData lowers
        // it to 10 and then sets it back to 35.
        player.byLevel = 35;
        return data;
    }

    [Fact]
    public void EveryConfigLoadsAtStart()
    {
        using (Game game = new Game())
        {
            DataManager data = UnitySingleton<DataManager>.Instance;
            // ConfigFields pairs each config field with the source named in the failure message. A
            // static field is read with no instance, and an instance field is read from the data
            // manager.
            foreach (var config in DataManager.ConfigFields())
                Assert.True(config.Key.GetValue(config.Key.IsStatic ? null : data) != null, config.Key.Name + " from " + config.Value);
            // Guards the loop above: if reflection found no fields, the loop would pass without
            // checking anything.
            Assert.True(DataManager.ConfigFields().Count() >= 40);
            Assert.NotNull(DataManager.AppConfig);
            Assert.True(DataManager.AppConfig.FunctionCanUse(34));
            Assert.False(DataManager.AppConfig.FunctionCanUse(23));
            Assert.Equal("Iron Sword", data.GetString(10001));
            // Every GoodAttr row in the goods file must end up in the manager, so the two counts
            // must match.
            Assert.Equal(System.Xml.Linq.XDocument.Load(GoodsManager.GoodsPath).Root.Elements("GoodAttr").Count(), UnitySingleton<GoodsManager>.Instance.Count);
        }
    }

    [Fact]
    public void EachStringAndGoodsIdStandsOnce()
    {
        // Each tuple names a file, its row element and the attribute holding the row's id, so one
        // loop checks both files.
        foreach (var (path, row, id) in new[] { (DataManager.StringsPath, "String", "ID"), (GoodsManager.GoodsPath, "GoodAttr", "Index") })
        {
            var ids = System.Xml.Linq.XDocument.Load(path).Root.Elements(row).Select(e => (string)e.Attribute(id)).ToList();
            // Each repeated id is reported once. Rows missing the attribute cast to null, and two
            // or more of them group together as a repeated null key.
            Assert.Empty(ids.GroupBy(i => i).Where(g => g.Count() > 1).Select(g => g.Key));
        }
    }

    [Fact]
    public void EachStringTheCodeReadsByItsIdStands()
    {
        var have = System.Xml.Linq.XDocument.Load(DataManager.StringsPath).Root.Elements("String").Select(e => (string)e.Attribute("ID")).ToHashSet();
        // Walks up from the data folder to src and scans only the .cs files directly inside it.
        // The pattern captures a literal number passed to GetString( or given as
        // ShowMyMessageTip's second argument, ended by ) or a comma. GetString(20001) yields
        // 20001, while GetString(id) and GetString(20001u) match nothing and so go unchecked.
        var read = Directory.GetFiles(Path.Combine(App.DataPath, "..", "..", "..", "..", "..", "src"), "*.cs")
            .SelectMany(f => System.Text.RegularExpressions.Regex.Matches(File.ReadAllText(f), @"(?:GetString\(|ShowMyMessageTip\(MessageTipType\.\w+, )(\d+)\s*[),]"))
            .Select(m => m.Groups[1].Value);
        // Distinct turns an id read in several places into a single failure entry.
        Assert.Empty(read.Where(id => !have.Contains(id)).Distinct());
    }

    [Fact]
    public void APsychicItemsHighestLevelIsItsSlotsLastRow()
    {
        DataManager data = Data();
        // Only goods rows carrying a SealID attribute have psychic data to compare.
        foreach (var e in System.Xml.Linq.XDocument.Load(GoodsManager.GoodsPath).Root.Elements("GoodAttr").Where(e => e.Attribute("SealID") != null))
        {
            GoodsData gd = UnitySingleton<GoodsManager>.Instance.GetGoods((int)e.Attribute("Index"));
            // The highest level equals the row count less one, so levels count from zero: four
            // rows for a slot give a highest level of 3.
            Assert.Equal(data.GetPsychicUpInfo(gd.SealID, gd.PsychicPosType).Count - 1, gd.PsychicMaxLevel);
        }
    }

    [Fact]
    public void StringsAndTheirArguments()
    {
        DataManager data = Data();
        Assert.Equal("Attack", data.GetString(20001));
        // The uint overload must return the same text as the int one.
        Assert.Equal("Attack", data.GetString(20001u));
        // An id with no string gives an empty string rather than throwing.
        Assert.Equal(string.Empty, data.GetString(424242));
        Assert.Equal("Count: 7", data.Format(500003, 7));
        // Arguments already given as strings format the same as numbers.
        Assert.Equal("Count: 7", data.Format(500003, new object[] { "7" }));
        Assert.Equal("Rank 2 star 1", data.Format(531115, 2, 1));
        // GetStringFormat takes its arguments as one comma-separated string; the next line shows
        // that a full-width comma splits them the same way.
        Assert.Equal("Rank 3 star 4", data.GetStringFormat(531115, "3,4"));
        Assert.Equal("Rank 3 star 4", data.GetStringFormat(531115u, "3，4"));
        // Too few arguments for the text: the text as it is.
        Assert.Equal("Rank {0} star {1}", data.Format(531115));
        // GetColor wraps the text for the id in a colour tag and its closing [-].
        Assert.Equal("[ff0000]Attack[-]", MyColor.GetColor(20001, EMyColor.Red));
    }

    [Fact]
    public void LoadingReadsTheFilesAsTheyAreNow()
    {
        string original = App.DataPath;
        // A unique folder per run keeps the edits below away from the real data and from other
        // runs.
        string copy = Path.Combine(Path.GetTempPath(), "datatest-" + Guid.NewGuid().ToString("N"));
        try
        {
            foreach (string file in Directory.GetFiles(original, "*", SearchOption.AllDirectories))
            {
                string target = Path.Combine(copy, Path.GetRelativePath(original, file));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            // Set before Data() so the managers built there read the copy.
            App.DataPath = copy;
            DataManager data = Data();
            Assert.Equal("Attack", data.GetString(20001));
            Assert.Equal(300, data.medalConfig.MedalList[0].GetNeedExpMedalLv(2));
            Assert.Equal(50, UnitySingleton<GoodsManager>.Instance.GetGoods(1001).GetAddValue(EGOODS_ADDON_PRO.EGAP_BASE_MIN_ATK));

            Edit(Path.Combine(copy, "strings.xml"), ">Attack<", ">Power<");
            Edit(Path.Combine(copy, "config", "XMLMedal.xml"), "Level=\"2\" Exp=\"300\"", "Level=\"2\" Exp=\"333\"");
            Edit(Path.Combine(copy, "goods.xml"), "<Base Type=\"1\" Value=\"50\" />", "<Base Type=\"1\" Value=\"65\" />");
            // Load runs again on the same managers, and the asserts after it show that the edited
            // text replaces what was read first.
            data.Load();
            // The goods manager has its own Load, called here so the goods edit is read as well.
            UnitySingleton<GoodsManager>.Instance.Load();

            Assert.Equal("Power", data.GetString(20001));
            // The additional property name for 1 also shows the edited string, so it follows the
            // reloaded strings.
            Assert.Equal("Power", data.GetAddtionProName(1));
            Assert.Equal(333, data.medalConfig.MedalList[0].GetNeedExpMedalLv(2));
            Assert.Equal(65, UnitySingleton<GoodsManager>.Instance.GetGoods(1001).GetAddValue(EGOODS_ADDON_PRO.EGAP_BASE_MIN_ATK));

            // A config file gone: logged, and its field empty; the others still load.
            File.Delete(Path.Combine(copy, "config", "XMLMelee.xml"));
            data.Load();
            Assert.Null(data.meleeConfig);
            Assert.NotNull(data.medalConfig);
        }
        finally
        {
            // The path is restored before Reset so nothing later loads from the copy, which is
            // deleted last.
            App.DataPath = original;
            Engine.Reset();
            Directory.Delete(copy, true);
        }
    }

    static void Edit(string path, string from, string to)
    {
        string text = File.ReadAllText(path);
        // Fails when the searched text is absent, so an edit that would change nothing cannot let
        // the test pass on unchanged data.
        Assert.Contains(from, text);
        File.WriteAllText(path, text.Replace(from, to));
    }

    [Fact]
    public void GoodsTemplatesFromData()
    {
        DataManager data = Data();
        GoodsManager goods = UnitySingleton<GoodsManager>.Instance;
        MainPlayer player = UnitySingleton<PlayerManager>.Instance.MainPlayer;

        GoodsData sword = goods.GetGoods(1001);
        // Lookup by index and lookup by name must return the same template object.
        Assert.Same(sword, goods.GetGoods("IronSword"));
        Assert.Null(goods.GetGoods(9999));
        Assert.Equal(GOODS_TYPE.GT_EQUIPMENT, sword.Type);
        Assert.Equal("Iron Sword", sword.GetName(false));
        // Without the false argument, the name comes wrapped in a colour tag.
        Assert.Equal("[00a2ff]Iron Sword[-]", sword.GetName());
        Assert.Equal(50, sword.GetAddValue(EGOODS_ADDON_PRO.EGAP_BASE_MIN_ATK));
        Assert.Equal(20, sword.GetAddInfo(3).Value);
        Assert.Equal(70, sword.GetGoodsFightPower());
        Assert.Equal("Weapon", sword.GetGoodsPosName());
        Assert.Equal("Warrior's Suit", sword.GetSuitShowNameWithID(1));
        Assert.True(sword.bCanInlay);
        Assert.False(goods.GetGoods(1002).bCanInlay);
        Assert.True(sword.EquipmentCanEquip());
        Assert.Equal("Consumable", goods.GetGoods(2001).GetGoodsTypeName());
        Assert.Equal("A plain iron sword.", sword.DescString);

        // An experience pill tells the experience at the player's level, capped at the pill's level.
        player.byLevel = 10;
        // The pill's description depends on the player's level, so the same goods id reads
        // differently after the level changes below.
        Assert.Equal("Gives 5000 experience.", goods.GetGoods(5001).DescString);
        player.byLevel = 35;
        Assert.Equal("Gives 1w experience.", goods.GetGoods(5001).DescString);

        Goods owned = new Goods(3002, 3);
        Assert.Equal("SoulStone", owned.OrgName);
        // An owned Goods refers to the very template object for its index.
        Assert.Same(goods.GetGoods(3002), owned.Data);
        player.Package.Add(owned);
        player.Package.Add(new Goods(3002, 2));
        // Two stacks of the same index add up: 3 + 2 gives 5.
        Assert.Equal(5u, player.GetSameGoodsNum(3002));
        // The fourth-stage info for id 1 counts the Soul Stones in the bag against its need, shown
        // in green at 5 of 5.
        Assert.Contains("[00ff00]Soul Stone(5/5)[-]", data.occstageupConfig.FourStageInfo.GetFSInfo(1).GetUpLab());
    }
}
