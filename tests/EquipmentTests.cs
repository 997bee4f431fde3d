/*
 * Opens the forging window from a scripted equipment scenario and checks the worn pieces, the
 * paged bag and the equip, unequip, compose and split actions reached through goods tips. It also
 * checks the server's bag updates and the upgrade info. Lines holds every server message except
 * the upgrade info, which Upgrade keeps so a test can send it after the window is open. Open waits
 * for the bag size before clicking, and tests vary the scenario by text replacement on those
 * lines. Sent messages are found after a received-count mark taken before the click.
 */
using System.IO;
using System.Linq;
using Xunit;

/// <summary>The equipment window (worn pieces, bag, equipping, upgrade info) and the split preview.</summary>
public class EquipmentTests
{
    const string Eq = "UIRoot/UIEquipment";
    const string List = Eq + "/UIEquipList";
    const string Split = "UIRoot/UIHuanCai";

    /// <summary>
    /// The upgrade info line is held back here and read on its own into Upgrade below.
    /// </summary>
    static readonly string[] Lines = File.ReadAllLines(Path.Combine(App.DataPath, "..", "..", "..", "..", "..", "host", "scenarios", "equipment.txt"))
        .Where(l => l.StartsWith("MSGS2C_") && !l.StartsWith("MSGS2C_UPGRADEINFO")).ToArray();
    static readonly string Upgrade = File.ReadAllLines(Path.Combine(App.DataPath, "..", "..", "..", "..", "..", "host", "scenarios", "equipment.txt"))
        .First(l => l.StartsWith("MSGS2C_UPGRADEINFO"));

    static Game Open(params string[] lines)
    {
        Game game = Scenario.Start(lines);
        // The bag size must be set before the forging button is used.
        game.Until(() => Ui.Main.GetIntData("MaxPackegItem_N") > 0);
        Ui.Click("UIRoot/UITopRight_Btn/FunctionBtnList/Btn_All/Btn_Forging");
        Ui.Frames(2);
        return game;
    }

    [Fact]
    public void TheWindowShowsTheWornPiecesByPositionAndTheBagsEquipment()
    {
        using (Game game = Open(Lines))
        {
            Assert.True(Ui.Active(Eq + "/UIUpgrade"));
            // Worn slots are named by equipment position: Item_Equip_1 holds the sword and
            // Item_Equip_2 the helm.
            Assert.Equal("Icon_sword", Ui.Sprite(List + "/Equip/Item_Equip_1/SprIcon"));
            Assert.Equal("Icon_helm", Ui.Sprite(List + "/Equip/Item_Equip_2/SprIcon"));
            Assert.Equal("Icon_bracer", Ui.Sprite(List + "/Bag/Grid/Item_Good_0/SprIcon"));
            Assert.Equal("Icon_helm", Ui.Sprite(List + "/Bag/Grid/Item_Good_1/SprIcon"));
            Assert.Equal("1/1", Ui.Text(List + "/Bag/Lab_Page"));
        }
    }

    [Fact]
    public void ASwipeOnTheBagPagesIt()
    {
        // Adds twenty-one helms with ids and positions 100 to 120. The replace below inserts them
        // before the entry with id 13, which makes the bag need a second page.
        string helms = string.Join(",", Enumerable.Range(100, 21).Select(i => "{\"nID\":" + i + ",\"nGoodsIndex\":1002,\"nAmount\":1,\"nPos\":" + i + "}"));
        using (Game game = Open(Lines.Select(l => l.Replace("{\"nID\":13,", helms + ",{\"nID\":13,")).ToArray()))
        {
            Assert.Equal("1/2", Ui.Text(List + "/Bag/Lab_Page"));
            // A drag of -10 turns to page 2 on release; the later drag of 4 leaves it on page 2.
            Ui.Call(List + "/Bag", "OnDragStart");
            Ui.Call(List + "/Bag", "OnDrag", new UnityEngine.Vector2(-10, 0));
            Ui.Call(List + "/Bag", "OnPress", false);
            Assert.Equal("2/2", Ui.Text(List + "/Bag/Lab_Page"));
            Assert.Equal("Icon_helm", Ui.Sprite(List + "/Bag/Grid/Item_Good_0/SprIcon"));
            // Slot 4 on page 2 holds no goods, so its icon sprite is turned off.
            Assert.False(Ui.Get<UISprite>(List + "/Bag/Grid/Item_Good_4/SprIcon").enabled);
            Ui.Call(List + "/Bag", "OnDragStart");
            Ui.Call(List + "/Bag", "OnDrag", new UnityEngine.Vector2(4, 0));
            Ui.Call(List + "/Bag", "OnPress", false);
            Assert.Equal("2/2", Ui.Text(List + "/Bag/Lab_Page"));
        }
    }

    [Fact]
    public void ABagPiecesTipEquipsAndAWornPiecesTipUnequips()
    {
        using (Game game = Open(Lines))
        {
            int before = game.Received().Count;
            // Bag slot 1 holds goods 16, and the equip message names it together with its bag
            // position.
            Ui.Click(List + "/Bag/Grid/Item_Good_1");
            Ui.Click("UIRoot/UIGoodsTips/Bottons/Btn_Equip");
            MSGC2S_EQUIP equip = game.SentAfter<MSGC2S_EQUIP>(before);
            Assert.Equal(16u, equip.nGoodID);
            Assert.Equal(1, equip.nBackPackPosIndex);
            // Worn slot 2 holds goods 14; the same tip button on a worn piece sends an unequip for
            // position 2.
            Ui.Click(List + "/Equip/Item_Equip_2");
            Ui.Click("UIRoot/UIGoodsTips/Bottons/Btn_Equip");
            MSGC2S_UNEQUIP off = game.SentAfter<MSGC2S_UNEQUIP>(before);
            Assert.Equal(14u, off.nGoodID);
            Assert.Equal(2u, off.nPos);
        }
    }

    [Fact]
    public void OnlyAComposeMaterialsTipComposesAndOnlyAKnownSplitIndexSplits()
    {
        using (Game game = Open(Lines))
        {
            Ui.Click(List + "/Equip/Item_Equip_1");
            // The sword's tip has no compose button. The helm's tip has one, and it opens the
            // compose window wanting the helm's index, 1002.
            Assert.False(Ui.Active("UIRoot/UIGoodsTips/Bottons/Btn_HC"));
            Ui.Click(List + "/Equip/Item_Equip_2");
            Ui.Click("UIRoot/UIGoodsTips/Bottons/Btn_HC");
            Assert.True(UnitySingleton<UIManager>.Instance.UIisOpen(UI_ID_NAME.UIHeCheng));
            Assert.Equal(1002, UIHeCheng.WantGoodsIndex);
            // CanSplit answers by split index: 1 is known and 2 is not.
            Assert.True(DataManager.Instance.CanSplit(1));
            Assert.False(DataManager.Instance.CanSplit(2));
        }
    }

    [Fact]
    public void TheServersGoodsRedrawTheList()
    {
        using (Game game = Open(Lines))
        {
            // A partial list with bAll 0 moves 16 into worn position 2 and puts 14 back in the bag
            // at position 1.
            game.Server.SendLine("MSGS2C_GOODS_LIST {\"bAll\":0,\"data\":[{\"nID\":16,\"nGoodsIndex\":1002,\"nAmount\":1,\"nPos\":2,\"bEquip\":1,\"nQuality\":1},{\"nID\":14,\"nGoodsIndex\":1002,\"nAmount\":1,\"nPos\":1,\"nQuality\":1}]}");
            // Waiting on BInEquip(16) makes sure the update has been applied before the redraw is
            // read.
            game.Until(() => Ui.Main.BInEquip(16));
            Ui.Frames(2);
            Assert.Equal("Icon_helm", Ui.Sprite(List + "/Bag/Grid/Item_Good_0/SprIcon"));
            Assert.Equal("Icon_bracer", Ui.Sprite(List + "/Bag/Grid/Item_Good_1/SprIcon"));
            // Looking up position 2 now returns 16 in place of 14.
            Assert.Equal(16u, Ui.Main.GetEquipment((EQUIP_POS)2).ID);
        }
    }

    [Fact]
    public void TheUpgradeInfoShowsLevelRateMoneyAndMaterialAgainstTheBag()
    {
        using (Game game = Open(Lines))
        {
            game.Server.SendLine(Upgrade);
            // The rate label changing shows that the upgrade info has been applied.
            game.Until(() => Ui.UIManager.UIRoot.transform.Find("UIEquipment/UIUpgrade/Lab_Rate").GetComponent<UILabel>().text == "Success rate 80%");
            Assert.Equal("[00a2ff]Iron Sword[-]", Ui.Text(Eq + "/UIUpgrade/Lab_Name"));
            Assert.Equal("+2 to +3", Ui.Text(Eq + "/UIUpgrade/Lab_Level"));
            Assert.Equal("Success rate 80%", Ui.Text(Eq + "/UIUpgrade/Lab_Rate"));
            Assert.Equal("Costs 500 gold", Ui.Text(Eq + "/UIUpgrade/Lab_Money"));
            // With the scenario's bag, the upgrade's red tip is set.
            Assert.True(UIUpgrade.RedTip);
        }
    }

    [Fact]
    public void TheSplitPreviewShowsWhatThePieceGivesAndConfirmSends()
    {
        using (Game game = Open(Lines))
        {
            int before = game.Received().Count;
            Ui.Click(List + "/Bag/Grid/Item_Good_0");
            Ui.Click("UIRoot/UIGoodsTips/Bottons/Btn_HCFJ");
            // Bag slot 0 is goods 15, whose split shows ore and a soul stone; only the soul
            // stone's _Lab is active.
            Assert.Equal("Icon_ore", Ui.Sprite(Split + "/Result/Item_Good0/SprIcon"));
            Assert.False(Ui.Active(Split + "/Result/Item_Good0/_Lab"));
            Assert.Equal("Icon_soulstone", Ui.Sprite(Split + "/Result/Item_Good1/SprIcon"));
            Assert.True(Ui.Active(Split + "/Result/Item_Good1/_Lab"));
            Ui.Click(Split + "/Btn_Confirm");
            // Confirming sends the split for goods 15 and closes the preview.
            Assert.Equal(15u, game.SentAfter<MSGC2S_EQUIP_SPLIT>(before).nGoodsID);
            Assert.False(Ui.Active(Split));
        }
    }

    [Fact]
    public void AnUpgradedPieceIsNotSplitAndAFullBagIsTold()
    {
        // Adding nUpgradeLevel 1 to goods 15 makes the split refused before the preview opens.
        using (Game game = Open(Lines.Select(l => l.Replace("{\"nID\":15,\"nGoodsIndex\":41700,\"nAmount\":1,\"nPos\":0,\"nQuality\":7}", "{\"nID\":15,\"nGoodsIndex\":41700,\"nAmount\":1,\"nPos\":0,\"nQuality\":7,\"nUpgradeLevel\":1}")).ToArray()))
        {
            Ui.Click(List + "/Bag/Grid/Item_Good_0");
            Ui.Click("UIRoot/UIGoodsTips/Bottons/Btn_HCFJ");
            Assert.Equal("Upgraded, set, inlaid or recast equipment cannot be split", Ui.UIManager.CurrentTip);
            Assert.False(Ui.Active(Split));
        }
        // Lowering nValue from 60 to 5 in the scenario makes the confirm refuse with the full-bag
        // tip, and no split is sent.
        using (Game game = Open(Lines.Select(l => l.Replace("\"nValue\":60", "\"nValue\":5")).ToArray()))
        {
            int before = game.Received().Count;
            Ui.Click(List + "/Bag/Grid/Item_Good_0");
            Ui.Click("UIRoot/UIGoodsTips/Bottons/Btn_HCFJ");
            Ui.Click(Split + "/Btn_Confirm");
            Assert.Equal("The bag is too full", Ui.UIManager.CurrentTip);
            Assert.Equal(0, game.CountAfter<MSGC2S_EQUIP_SPLIT>(before));
        }
    }
}
