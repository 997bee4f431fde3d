/*
 * Shows the engrave page for the ride equipment at position UIReAddEquip.ChoisePos, with the
 * needed material, a property text and the result item, and sends the engrave request. ShowRank
 * resets the view through BaseHide and then derives bHave, which decides both the red tip and what
 * a Btn_DZ click does. FixedUpdate redraws when the static bRefresh or bCheck flag is set;
 * bRefresh also plays the particle effect.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIReEngrave : MonoBehaviour {

    private bool bInit = false;

    private GameObject objLock;
    private Item_Good item_NeedGood;
    private Item_Good item_ResultGood;
    private UILabel labProbability;
    private ParticleSystem objBao;

    private GameObject objRed;

    private Goods CurrGS;
    private GoodsData CurrGD;

    public static bool bRefresh = false;
    public static bool bCheck = false;
    /// <summary>
    /// 0 means nothing can be done, 1 that material is short, 2 that there is enough, and 3 that
    /// EGAP_MK_STATE is already nonzero.
    /// </summary>
    private int bHave = 0;

    void FixedUpdate()
    {
        if (bRefresh)
        {
            bRefresh = false;
            ShowRank();
            if (objBao != null)
            {
                objBao.Play();
            }
        }

        if (bCheck)
        {
            bCheck = false;
            ShowRank();
        }
    }

    #region 初始化
    void InitComponent()
    {
        if(bInit)
        {
            return;
        }

        bInit = true;
        objLock = this.transform.FindChild("ObjLock").gameObject;
        item_NeedGood = this.transform.FindChild("Item_NeedGood").GetComponent<Item_Good>();
        item_ResultGood = this.transform.FindChild("Item_ResultGood").GetComponent<Item_Good>();
        labProbability = this.transform.FindChild("Lab_Probability").GetComponent<UILabel>();
        objBao = this.transform.FindChild("bao_glow").GetComponent<ParticleSystem>();

        objRed = this.transform.FindChild("Btn_DZ/RedTip").gameObject;
        objRed.SetActive(false);
    }
    #endregion

    #region 界面逻辑
    public void Show()
    {
        InitComponent();
        ShowRank();

        this.gameObject.SetActive(true);
    }

    private void ShowRank()
    {
        BaseHide();
        bHave = 0;

        // Every early return below leaves the locked, empty view from BaseHide and bHave at 0, so
        // Btn_DZ then does nothing.
        if (UIReAddEquip.ChoisePos <= 0)
        {
            return;
        }
        Player player = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        if (player == null)
        {
            return;
        }

        CurrGS = player.GetRideEquipmentByPos((RIDE_GOODS_POS)UIReAddEquip.ChoisePos);
        if(CurrGS == null)
        {
            return;
        }
        CurrGD = UnitySingleton<GoodsManager>.Instance.GetGoods(CurrGS.OrgName);
        if (CurrGD == null)
        {
            return;
        }

        if (CurrGS.GetAddValue(EGOODS_ADDON_PRO.EGAP_MK_STATE) == 0)
        {
            // The material index and count come from the quality in the goods data found by
            // OrgName.
            RideEquipMingKeInfo mkinfo = UnitySingleton<DataManager>.Instance.GetRideEquipMingKeInfoByQuality(CurrGD.Quality);
            if(mkinfo.StuffIndex == 0)
            {
                return;
            }

            item_NeedGood.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(mkinfo.StuffIndex), 0L, false);

            uint NeedNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(mkinfo.StuffIndex);
            item_NeedGood.SetNumShow(mkinfo.StuffCount, (int)NeedNum);

            // E.g. a need of 5 with 3 held gives 1; holding 5 or more gives 2.
            bHave = (NeedNum < mkinfo.StuffCount)? 1 : 2;
        }
        else
        {
            bHave = 3;
        }

        List<PropertyBase> pList = new List<PropertyBase>();
        // Only addition properties with Type 7357 or 7358 pass the check below; if several match,
        // the last one's text remains.
        pList.AddRange(CurrGD.additionIndex.Values);
        for(int i = 0; i < pList.Count; i++)
        {
            if(pList[i].Type <= 7356 || pList[i].Type >= 7359)
            {
                continue;
            }
            // The last line of text differs when bHave is 3.
            labProbability.text = bHave != 3 ? ("[Ecd6a0]" + UnitySingleton<DataManager>.Instance.GetString(533005) + ":[-]" + UnitySingleton<DataManager>.Instance.GetAddtionProFomatString(pList[i].Type, pList[i].Value) + "\n" + UnitySingleton<DataManager>.Instance.GetString(533018)) : ("[Ecd6a0]" + UnitySingleton<DataManager>.Instance.GetString(533005) + ":[-]" + UnitySingleton<DataManager>.Instance.GetAddtionProFomatString(pList[i].Type, pList[i].Value) + "\n" + UnitySingleton<DataManager>.Instance.GetString(533017));
        }

        item_ResultGood.SetData(CurrGS, 0L, false);
        objLock.SetActive(false);

        // The red tip shows only when enough material is held.
        objRed.SetActive((bHave == 2));
    }

    private void BaseHide()
    {
        // A locked view with both items hidden is the default until ShowRank gets through all its
        // checks.
        objLock.SetActive(true);
        labProbability.text = string.Empty;
        item_NeedGood.gameObject.SetActive(false);
        item_ResultGood.gameObject.SetActive(false);
    }

    public void Hide()
    {
        InitComponent();
        CurrGS = null;
        CurrGD = null;
        this.gameObject.SetActive(false);
    }

    public void _OnClick(string btnName)
    {
        switch (btnName)
        {
            case "Btn_DZ":
                // Only bHave 2 sends a request, carrying the equipment ID; 1 and 3 show a tip, and
                // 0 does nothing.
                switch (bHave)
                {
                    case 1:
                        UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(533019));
                        break;
                    case 2:
                        MSGC2S_RIDES_EQUIP_MINGKE mk = new MSGC2S_RIDES_EQUIP_MINGKE();
                        if(CurrGS == null)
                        {
                            return;
                        }
                        mk.nEquipID = CurrGS.ID;

                        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(mk));
                        break;
                    case 3:
                        UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(533016));
                        break;
                }
                break;
        }
    }
    #endregion

}
