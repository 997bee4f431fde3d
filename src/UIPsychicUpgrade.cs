/*
 * Runs the upgrade panel for one psychic slot of a seal. The panel shows a decorated name, the
 * level, the currency cost, and current and next values for three attributes, and it sends upgrade
 * requests. Show takes the slot data from MainPlayer.m_dictEquipPsychic by seal and position, then
 * builds the view with SetData. Upgrade checks the level cap and the currency before sending
 * MSGC2S_SEAL_PSYCHIC_UPGRADE. Setting the static bSuccessfulRefresh makes the next FixedUpdate
 * rebuild the view and play the upgrade particles.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPsychicUpgrade : MonoBehaviour
{
    /// <summary>
    /// Static, so any code can raise it; only an active instance's FixedUpdate consumes it.
    /// </summary>
    public static bool bSuccessfulRefresh = false;

    private UILabel m_labName;
    private UILabel m_labLevel;
    private UILabel m_labUpCost;
    private UISprite m_sprCurrencyIcon;
    private Item_UpAttribute m_attrHP;
    private Item_UpAttribute m_attrAtk;
    private Item_UpAttribute m_attrArmor;
    private Item_Good m_itemGoods;

    private GoodsData m_curGoodsData = null;
    private EquipPsychic m_curPsychicData = null;
    private Transform m_tfAttributeList = null;
    List<PsychicUp> m_listPsychicUpData = null;
    private ParticleSystem m_psUpEffect = null;
    private UIGrid m_grid;

    private uint m_nOwnerCurrency;
    private int m_nCurrencyType;

    private bool m_bInitComponent = false;
    private bool m_bEnoughCurrency = false;

    void InitComponent()
    {
        if (m_bInitComponent)
            return;

        m_bInitComponent = true;
        m_labName = transform.FindChild("Lab_name").GetComponent<UILabel>();
        m_labLevel = transform.FindChild("Lab_Lv").GetComponent<UILabel>();
        m_labUpCost = transform.FindChild("LabUpCost").GetComponent<UILabel>();
        m_sprCurrencyIcon = transform.FindChild("sprCurrencyIcon").GetComponent<UISprite>();
        m_itemGoods = transform.FindChild("LMGoods").GetComponent<Item_Good>();

        m_tfAttributeList = transform.FindChild("AttributeList");
        m_grid = m_tfAttributeList.GetComponent<UIGrid>();
        m_attrHP = m_tfAttributeList.FindChild("AttributeHP").GetComponent<Item_UpAttribute>();
        m_attrAtk = m_tfAttributeList.FindChild("AttributeAtk").GetComponent<Item_UpAttribute>();
        m_attrArmor = m_tfAttributeList.FindChild("AttributeArmor").GetComponent<Item_UpAttribute>();

        m_psUpEffect = transform.FindChild("qianghua_effect").GetComponent<ParticleSystem>();
    }

    public void Show(uint nSealID, uint nPos)
    {
        InitComponent();
        m_curPsychicData = UnitySingleton<PlayerManager>.Instance.MainPlayer.m_dictEquipPsychic[nSealID][nPos];
        SetData();
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void SetData()
    {
        m_curGoodsData = UnitySingleton<GoodsManager>.Instance.GetGoods((int)m_curPsychicData.nPsychicGoodsID);

        DevilSealed data = UnitySingleton<DataManager>.Instance.GetDevilSealedById(m_curGoodsData.SealID);
        string name = UnitySingleton<DataManager>.Instance.GetString(data.NameIndex);
        string goodsName = m_curGoodsData.GetName(true);

        // Strips an 8-character opening colour tag and the 3-character closing tag, so
        // "[ff0000]Abc[-]" (length 14) becomes Substring(8, 3) = "Abc".
        if (name.StartsWith("[") && name.EndsWith("[-]"))
        {
            name = name.Substring(8, name.Length - 8 - 3);
        }
        name = "【" + name + "】";

        if (goodsName.StartsWith("[") && goodsName.EndsWith("[-]"))
        {
            // The seal name goes right after the goods' opening tag and takes its colour, so
            // "[00ff00]Sword[-]" becomes "[00ff00]【Abc】Sword[-]".
            goodsName = goodsName.Insert(8, name);
        }
        else
        {
            goodsName = name + goodsName;
        }
        m_labName.text = goodsName;

        // The shown level is capped at PsychicMaxLevel even if the stored level is higher.
        m_labLevel.text = "Lv." + ((m_curPsychicData.nLevel <= m_curGoodsData.PsychicMaxLevel) ? (int)m_curPsychicData.nLevel : m_curGoodsData.PsychicMaxLevel);
        m_itemGoods.SetData(m_curGoodsData, 0L, false);

        m_listPsychicUpData = UnitySingleton<DataManager>.Instance.GetPsychicUpInfo(m_curGoodsData.SealID, m_curGoodsData.PsychicPosType);

        // Each seal uses its own currency, offset from xingu1 by SealID - 1: seal 1 uses xingu1,
        // and seal 2 uses the next enum value.
        m_nCurrencyType = (int)EMoneyList.xingu1 + ((int)m_curGoodsData.SealID) - 1;
        m_sprCurrencyIcon.spriteName = GameCurrency.GetCurrencyIcon(m_nCurrencyType);
        m_nOwnerCurrency = GameCurrency.GetCurrency((EMoneyList)m_nCurrencyType);
        // With no upgrade table, the cost and attribute rows keep whatever the previous call
        // showed.
        if (m_listPsychicUpData == null)
        {
            Debug.LogError("没有灵媒等级信息");
            return;
        }

        int nCurAtk = 0, nCurHP = 0, nCurArmor = 0;

        Dictionary<int, int> dictCurProperty = UnitySingleton<DataManager>.Instance.GetPsychicAdditionProperty((uint)m_curGoodsData.GoodIndex, m_curPsychicData.nLevel);
        int propertyIndex = 0;
        // Values are assigned by enumeration position: the first is attack, the second is armor,
        // and any later one goes to HP, with the last such one kept.
        foreach (var kvp in dictCurProperty)
        {
            if (propertyIndex == 0)
            {
                nCurAtk = kvp.Value;
            }
            else if (propertyIndex == 1)
            {
                nCurArmor = kvp.Value;
            }
            else
            {
                nCurHP = kvp.Value;
            }
            propertyIndex++;
        }

        // The cost row is indexed by the current level. Owning exactly the cost counts as not
        // enough: 100 owned against a cost of 100 shows red. At or past the table end, both the
        // label and m_bEnoughCurrency keep their old values.
        if (m_curPsychicData.nLevel < m_listPsychicUpData.Count)
        {
            if (m_nOwnerCurrency > m_listPsychicUpData[(int)m_curPsychicData.nLevel].nCost)
            {
                m_bEnoughCurrency = true;
                m_labUpCost.text = m_nOwnerCurrency + "/" + m_listPsychicUpData[(int)m_curPsychicData.nLevel].nCost;
            }
            else
            {
                m_bEnoughCurrency = false;
                m_labUpCost.text = "[ff0000]" + m_nOwnerCurrency + "[-]/" + m_listPsychicUpData[(int)m_curPsychicData.nLevel].nCost;
            }
        }

        int nNextAtk = 0, nNextHP = 0, nNextArmor = 0;
        bool bMaxLevel = false;
        // Next-level values are read only below the cap and when a row exists for level + 1;
        // otherwise the rows get next values of 0 and the max flag.
        if (m_curPsychicData.nLevel < m_curGoodsData.PsychicMaxLevel &&
            m_curPsychicData.nLevel + 1 < m_listPsychicUpData.Count)
        {
            Dictionary<int, int> dictNextProperty = UnitySingleton<DataManager>.Instance.GetPsychicAdditionProperty((uint)m_curGoodsData.GoodIndex, m_curPsychicData.nLevel + 1);
            int nextPropertyIndex = 0;
            foreach (var kvp in dictNextProperty)
            {
                if (nextPropertyIndex == 0)
                {
                    nNextAtk = kvp.Value;
                }
                else if (nextPropertyIndex == 1)
                {
                    nNextArmor = kvp.Value;
                }
                else
                {
                    nNextHP = kvp.Value;
                }
                nextPropertyIndex++;
            }
        }
        else
        {
            bMaxLevel = true;
        }

        int attrIndex = 0;
        // The second pass walks the same dictionary in the same order, passing each key as the
        // attribute ID for the matching row.
        foreach (var kvp in dictCurProperty)
        {
            if (attrIndex == 0)
            {
                m_attrAtk.SetData(kvp.Key, nCurAtk, nNextAtk, bMaxLevel);
            }
            else if (attrIndex == 1)
            {
                m_attrArmor.SetData(kvp.Key, nCurArmor, nNextArmor, bMaxLevel);
            }
            else
            {
                m_attrHP.SetData(kvp.Key, nCurHP, nNextHP, bMaxLevel);
            }
            attrIndex++;
        }

        // Asks the grid to lay out the attribute rows again after their contents change.
        m_grid.repositionNow = true;
    }

    int GetAddValue(Dictionary<int, int> data, int key)
    {
        if (data.ContainsKey(key))
        {
            return data[key];
        }
        return 0;
    }

    public void Upgrade()
    {
        // The last table row is treated as the top level, so upgrading stops there with a tip.
        if (m_curPsychicData.nLevel == m_listPsychicUpData.Count - 1)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(5600027));
            return;
        }

        // Relies on the flag from the most recent SetData, not on a fresh currency read.
        if (!m_bEnoughCurrency)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(5600030));
            return;
        }

        MSGC2S_SEAL_PSYCHIC_UPGRADE msg = new MSGC2S_SEAL_PSYCHIC_UPGRADE();
        msg.nSealID = m_curGoodsData.SealID;
        // The server identifies the slot by seal ID and position type, both read from the goods
        // data.
        msg.nPos = (int)m_curGoodsData.PsychicPosType;
        UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_SEAL_PSYCHIC_UPGRADE>(msg);
    }

    void FixedUpdate()
    {
        if (bSuccessfulRefresh)
        {
            bSuccessfulRefresh = false;
            SetData();
            // The particles start only if they are not already playing, so quick repeat upgrades
            // do not restart them.
            if (!m_psUpEffect.isPlaying)
            {
                m_psUpEffect.Play();
            }
        }
    }
}
