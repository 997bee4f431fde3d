using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The devil seal window: a tab for each seal (Seal_1, Seal_2 ...) over the psychic screen
/// (UIPsychicSystem, child UILingMei) of the chosen seal, with the seal's name and level and what its
/// psychic items add together. The seals' levels come from MSGS2C_SEAL_INFO and MSGS2C_SEAL_ACTIVATE.
/// </summary>
public class UIDevilSealed : UIWindow
{
    /// <summary>The player's seals: id and level.</summary>
    public static Dictionary<uint, int> SealLevelDic = new Dictionary<uint, int>();

    /// <summary>Set when the seals or the psychic bonus totals change; the open window redraws.</summary>
    public static bool refreshData = false;

    public static UIPsychicSystem m_uiLingMeiSystem;

    uint m_nCurSealID = 1;
    bool m_bPanelsFilled;
    UILabel m_labSeal;
    UILabel m_labAddition;

    public override void InitUI()
    {
        base.InitUI();
        m_uiLingMeiSystem = transform.FindChild("UILingMei").GetComponent<UIPsychicSystem>();
        m_labSeal = transform.FindChild("LabSeal").GetComponent<UILabel>();
        m_labAddition = transform.FindChild("LabAddition").GetComponent<UILabel>();
        UIPsychicSystem.s_uiDevilSealed = this;
    }

    public override void Show()
    {
        base.Show();
        ShowSeal();
    }

    /// <summary>A seal's tab (Seal_N) chooses seal N.</summary>
    public void _OnClick(string strName)
    {
        uint id;
        if (strName.StartsWith("Seal_") && uint.TryParse(strName.Substring(5), out id))
        {
            m_nCurSealID = id;
            ShowSeal();
        }
    }

    void ShowSeal()
    {
        m_uiLingMeiSystem.SetData(m_nCurSealID);
        FillPanels();
        ShowData();
    }

    /// <summary>
    /// Once: the bag and the decompose panel take their item rows while showing (as their lists
    /// are first filled), so the bag is filled with all psychic items and stays beside the slots,
    /// and the decompose panel is filled, then hidden until asked for.
    /// </summary>
    void FillPanels()
    {
        if (m_bPanelsFilled || m_uiLingMeiSystem.m_uiPsychicPackage == null)
            return;
        m_bPanelsFilled = true;
        m_uiLingMeiSystem.m_uiPsychicPackage.Show(0);
        m_uiLingMeiSystem.m_uiPsychicDecompose.Show();
        m_uiLingMeiSystem.m_uiPsychicDecompose.Hide();
    }

    /// <summary>The seal's name and level (or that it is not active) and the bonus totals of its psychic items.</summary>
    void ShowData()
    {
        DataManager dm = UnitySingleton<DataManager>.Instance;
        DevilSealed seal = dm.GetDevilSealedById(m_nCurSealID);
        string name = seal == null ? string.Empty : dm.GetString(seal.NameIndex);
        int level;
        m_labSeal.text = SealLevelDic.TryGetValue(m_nCurSealID, out level) ? name + " Lv." + level : dm.Format(781001, name);
        List<string> lines = new List<string>();
        Dictionary<int, int> addition = UIPsychicSystem.GetCurPsychicAdditionProperty();
        if (addition != null)
            foreach (KeyValuePair<int, int> kv in addition)
                lines.Add(dm.GetAddtionProName(kv.Key) + " +" + kv.Value);
        m_labAddition.text = string.Join("\n", lines.ToArray());
    }

    void FixedUpdate()
    {
        if (refreshData)
        {
            refreshData = false;
            ShowData();
        }
    }
}
