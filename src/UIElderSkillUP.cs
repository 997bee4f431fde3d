/*
 * Shows the enchants of one elder and lets the player ask for the next level of the chosen one.
 * Show resolves the elder, ShowRows fills one row per enchant from its level-1 entry, and
 * ShowEnchant draws the rate, the experience label and the material slot from the config entry for
 * the player's level plus one. The material slot and other code signal the panel through the
 * statics UpGoodState, refreshUI and CurElderID, and Update polls the first two each frame. TryUp
 * checks the requirements in a fixed order and sends MSGC2S_MISC_ELDER_ENCHANT only when all of
 * them pass.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The elder's enchant panel: the elder's enchants (EnchantList/ItemElderEnchant_N, a red dot when the
/// next level can be done), the chosen enchant's next level (its rate, its experience points), its
/// material slot (ItemElserSkillG: the required goods, or a choice among the books ItemElderChoseBook_N),
/// and Btn_Up that asks for the level (MSGC2S_MISC_ELDER_ENCHANT) or tells what is missing.
/// </summary>
public class UIElderSkillUP : UIWindow
{
    /// <summary>Set by the material slot: 1 a chosen book was put back, 2 the empty slot asks for a book.</summary>
    public static int UpGoodState;
    /// <summary>
    /// Asks Update to redraw the row levels and the current enchant; it is cleared only while an
    /// elder is shown.
    /// </summary>
    public static bool refreshUI;
    /// <summary>The elder shown; the config's first elder when 0.</summary>
    public static uint CurElderID;

    ElderInfo elder;
    int curEnchantID;
    /// <summary>The book put in the choice slot; 0 when none.</summary>
    int chosenGood;
    /// <summary>
    /// The config entry for the chosen enchant's next level; it is null at the top level, and TryUp
    /// then does nothing.
    /// </summary>
    ElderEnchant nextLv;
    readonly List<ItemElderEnchant> rows = new List<ItemElderEnchant>();
    readonly List<ItemElderChoseBook> books = new List<ItemElderChoseBook>();
    ItemElserSkillG slot;
    GameObject objBooks;
    UILabel labRate;
    UILabel labLiLian;

    public override void InitUI()
    {
        slot = transform.FindChild("ItemElserSkillG").GetComponent<ItemElserSkillG>();
        objBooks = transform.FindChild("Books").gameObject;
        labRate = transform.FindChild("LabRate").GetComponent<UILabel>();
        labLiLian = transform.FindChild("LabLiLian").GetComponent<UILabel>();
        base.InitUI();
    }

    public override void Show()
    {
        // The lookups run once, on the first Show.
        if (!IsInit)
            InitUI();
        base.Show();
        DataManager dm = UnitySingleton<DataManager>.Instance;
        // A zero id falls back to the first configured elder and keeps that id for later shows.
        if (CurElderID == 0 && dm.elderConfig != null && dm.elderConfig.elders.Count > 0)
            CurElderID = dm.elderConfig.elders[0].ElderID;
        elder = dm.GetElderByEID(CurElderID);
        curEnchantID = 0;
        transform.FindChild("LabElderName").GetComponent<UILabel>().text = elder == null ? string.Empty : dm.GetString(elder.ElderNameIndex);
        ShowRows();
        // The first row is chosen again on every show.
        if (elder != null && rows.Count > 0)
            ShowEnchant(rows[0].ElderEnchantID);
    }

    public override void Hide()
    {
        UpGoodState = 0;
        base.Hide();
    }

    /// <summary>
    /// Each enchant appears once, through its level-1 entry. Rows are found by the name
    /// ItemElderEnchant_n only when first needed, so the prefab needs as many rows as the largest
    /// enchant list.
    /// </summary>
    void ShowRows()
    {
        int n = 0;
        if (elder != null)
            foreach (ElderEnchant ee in elder.enchants)
            {
                if (ee.Lv != 1)
                    continue;
                if (n == rows.Count)
                    rows.Add(transform.FindChild("EnchantList/ItemElderEnchant_" + n).GetComponent<ItemElderEnchant>());
                rows[n++].SetData((int)elder.ElderID, ee);
            }
        for (int i = n; i < rows.Count; i++)
            rows[i].Hide();
        // Dropping the hidden rows keeps the list equal to the shown ones, so the check loop and
        // refresh touch only those; dropped rows are found again by name later.
        rows.RemoveRange(n, rows.Count - n);
    }

    /// <summary>Shows an enchant's next level and its material slot.</summary>
    void ShowEnchant(int enchantID)
    {
        curEnchantID = enchantID;
        // A book choice belongs to one enchant, so every switch or redraw clears it.
        chosenGood = 0;
        foreach (ItemElderEnchant r in rows)
            r.SetCheck(r.ElderEnchantID == enchantID);
        DataManager dm = UnitySingleton<DataManager>.Instance;
        int lv = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetElderEnchantLv((int)elder.ElderID, enchantID);
        // For example, a player at level 2 sees level 3's entry; the entry is null when no such
        // level exists.
        nextLv = elder.GetEnchantLvInfo(enchantID, lv + 1);
        objBooks.SetActive(false);
        foreach (ItemElderChoseBook b in books)
            b.Hide();
        // At the top level the slot hides and the rate label shows string 9176005.
        if (nextLv == null)
        {
            slot.Hide();
            labRate.text = dm.GetString(9176005);
            labLiLian.text = string.Empty;
            return;
        }
        labLiLian.text = string.Format(dm.GetString(9176006), GameCurrency.GetCurrency(EMoneyList.EML_LILIAN), nextLv.NeedLiLian);
        // One required goods fills the slot directly. Several make it a choice, with book cell
        // ItemElderChoseBook_i getting goods i and mPos i. With none, the slot hides.
        if (nextLv.elderUpG.Count == 1)
            slot.SetMustGoodData(nextLv.elderUpG[0]);
        else if (nextLv.elderUpG.Count > 1)
        {
            slot.SetUpGoodListData(nextLv.elderUpG);
            for (int i = 0; i < nextLv.elderUpG.Count; i++)
            {
                if (i == books.Count)
                {
                    books.Add(transform.FindChild("Books/ItemElderChoseBook_" + i).GetComponent<ItemElderChoseBook>());
                    books[i].mPos = i;
                }
                books[i].SetData(nextLv.elderUpG[i]);
            }
        }
        else
            slot.Hide();
        ShowRate();
    }

    void ShowRate()
    {
        if (nextLv != null)
            labRate.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(9176004), (nextLv.BaseRatio + slot.upRadio) / 100);
    }

    void Update()
    {
        if (refreshUI && elder != null)
        {
            refreshUI = false;
            foreach (ItemElderEnchant r in rows)
                r.RefreshLvData();
            ShowEnchant(curEnchantID);
        }
        // State 1 clears the book choice and recomputes the rate; state 2 opens the book list. The
        // state is reset every frame, so each signal is handled once.
        if (UpGoodState == 1)
        {
            chosenGood = 0;
            ShowRate();
        }
        else if (UpGoodState == 2)
            objBooks.SetActive(true);
        UpGoodState = 0;
    }

    /// <summary>The panel's buttons and cells (the material slot takes its own OnClick).</summary>
    public void _OnClick(GameObject go)
    {
        string name = go.name;
        if (name == "Btn_Close")
            Close();
        else if (name == "Btn_Up")
            TryUp();
        else if (name.StartsWith("ItemElderEnchant_"))
            ShowEnchant(go.GetComponent<ItemElderEnchant>().ElderEnchantID);
        else if (name.StartsWith("ItemElderChoseBook_"))
            ChooseBook(go.GetComponent<ItemElderChoseBook>());
    }

    void ChooseBook(ItemElderChoseBook book)
    {
        // A book without enough goods can't be chosen, and tip 9176002 shows.
        if (!book.isEnough)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, 9176002);
            return;
        }
        slot.SetUpGoodInfo(book.curGoodIndex);
        // TryUp sends the chosen book's curGoodIndex as nGoodIndex.
        chosenGood = book.curGoodIndex;
        objBooks.SetActive(false);
        ShowRate();
    }

    /// <summary>Asks for the chosen enchant's next level, or tells the first thing missing.</summary>
    void TryUp()
    {
        if (elder == null || nextLv == null)
            return;
        Player main = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        int tip = 0;
        // Checks run in order: role level, the earlier enchant's level, the LiLian currency, a
        // chosen book, then the required goods; the first one that fails sets the tip. A
        // NeedRoleLevel or PreEnchantID of 0 skips that check.
        if (nextLv.NeedRoleLevel > 0 && main.byLevel < nextLv.NeedRoleLevel)
            tip = 9176001;
        else if (nextLv.PreEnchantID > 0 && main.GetElderEnchantLv((int)elder.ElderID, nextLv.PreEnchantID) < nextLv.PreEnchantLv)
            tip = 9176007;
        else if (GameCurrency.GetCurrency(EMoneyList.EML_LILIAN) < nextLv.NeedLiLian)
            tip = 9176000;
        else if (nextLv.elderUpG.Count > 1 && chosenGood == 0)
            tip = 9176003;
        else if (nextLv.elderUpG.Count == 1 && !slot.isEnough)
            tip = 9176002;
        if (tip != 0)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, tip);
            return;
        }
        MSGC2S_MISC_ELDER_ENCHANT msg = new MSGC2S_MISC_ELDER_ENCHANT();
        msg.nElderID = elder.ElderID;
        msg.nEnchantID = (uint)curEnchantID;
        // An index is sent only for a choice; a single required goods sends 0.
        msg.nGoodIndex = nextLv.elderUpG.Count > 1 ? (uint)chosenGood : 0u;
        // The message is serialized and sent through the game net directly, not through SendMsg.
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }
}
