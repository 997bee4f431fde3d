/*
 * Runs the screen where the main player picks mercenaries to take into the hero room held in
 * UIArena_Mercenary.ShowMerBoss. Show fills the player header and opens one slot per allowed
 * companion, up to four. FixedUpdate opens or closes the picker when the static flags bSelect and
 * bSelectOver are raised. The picker lists owned mercenaries not yet placed, filtered by race and
 * sorted, through six recycled rows. Entering checks the placed count against the room's minimum
 * and maximum, then sends the enter message with the placed IDs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIMercenaryTeam : MonoBehaviour
{
    private const int Item_MerFateNum = 8;

    private const int Item_ArenaMerNum = 4;

    /// <summary>
    /// This is the number of fixed picker rows. Lists longer than this rely on the wrap content to
    /// reuse the rows.
    /// </summary>
    private const int Item_PlayerMerNum = 6;

    private bool bInit;

    private HeroRoom RoomBoss;

    private UILabel Lab_Suggest;
    private Transform Fate;
    private Item_MerFate[] Item_MerFates = new Item_MerFate[Item_MerFateNum];

    /// <summary>
    /// 已选择出战佣兵数量上限
    /// </summary>
    public static int WantArenaMerNum = 0;

    private UILabel Label_Name;

    private GameObject IconLv;

    private UILabel Label_Lv;

    private UILabel Lab_MercenaryNum;

    /// <summary>
    /// 竞技场拥有佣兵
    /// </summary>
    public static Item_ArenaMer[] Item_ArenaMers = new Item_ArenaMer[Item_ArenaMerNum];

    private Transform Select_Mer;
    private UIPanel Panel_Select;
    private SpringPanel SP_Select;
    private UIScrollView SV_Select;
    private UIMyWrapContent Wrap_Select;
    private Item_PlayerMer[] Item_PlayerMers = new Item_PlayerMer[Item_PlayerMerNum];

    private UILabel ChoseType;
    private Transform ObjArenaType;

    private List<YBHeroClientData> PlayerMers = new List<YBHeroClientData>();

    /// <summary>
    /// 选择至指定位置(暂定0吧)
    /// </summary>
    public static bool bSelect = false;

    private Transform AreYouSure;
    private UILabel IntoTips;

    /// <summary>
    /// FixedUpdate polls this flag to close the picker and refresh the placed count.
    /// </summary>
    public static bool bSelectOver = false;
   
    /// <summary>
    /// Child objects are found once, and the fate entries start hidden.
    /// </summary>
    private void Init()
    {
        if (this.bInit)
        {
            return;
        }
        this.bInit = true;

        Lab_Suggest = base.transform.FindChild("Lab_Suggest").GetComponent<UILabel>();
        Fate = base.transform.FindChild("Fate");
        Transform Content = Fate.FindChild("Content");
        for (int i = 0; i < Item_MerFateNum; i++)
        {
            Item_MerFates[i] = Content.FindChild(string.Concat("Fate_", (i + 1).ToString())).GetComponent<Item_MerFate>();
            Item_MerFates[i].Hide();
        }

        Transform Lab_AlliancebossA = base.transform.FindChild("One");
        this.Label_Name = Lab_AlliancebossA.FindChild("Label_Name").GetComponent<UILabel>();
        this.IconLv = Lab_AlliancebossA.FindChild("IconLv").gameObject;
        this.Label_Lv = Lab_AlliancebossA.FindChild("Label_Lv").GetComponent<UILabel>();
        this.Lab_MercenaryNum = Lab_AlliancebossA.FindChild("Lab_MercenaryNum").GetComponent<UILabel>();

        for(int i=0;i<Item_ArenaMerNum;i++)
        {
            Item_ArenaMers[i] = Lab_AlliancebossA.FindChild("MercenaryList").FindChild("Item_ArenaMer_"+(i+1)).GetComponent<Item_ArenaMer>();
        }

        Select_Mer = base.transform.FindChild("Select_Mer");
        Panel_Select = Select_Mer.FindChild("MyArena_List").GetComponent<UIPanel>();
        SP_Select = Select_Mer.FindChild("MyArena_List").GetComponent<SpringPanel>();
        SV_Select = Select_Mer.FindChild("MyArena_List").GetComponent<UIScrollView>();
        Wrap_Select = Select_Mer.FindChild("MyArena_List").GetComponent<UIMyWrapContent>();

        for (int i = 0; i < Item_PlayerMerNum; i++)
        {
            Item_PlayerMers[i] = Panel_Select.transform.FindChild("Item_PlayerMer_" + (i + 1)).GetComponent<Item_PlayerMer>();
        }

        this.ChoseType = Select_Mer.FindChild("Btn_ChoseType").GetComponent<UILabel>();
        this.ObjArenaType = Select_Mer.FindChild("ObjArenaType");

        AreYouSure = base.transform.FindChild("AreYouSure");
        IntoTips = AreYouSure.FindChild("IntoTips").GetComponent<UILabel>();
        

    }

    /// <summary>
    /// UIArena_Mercenary.ShowMerBoss must be set before this call, since its Suggest string id
    /// fills the hint label and the rest of the screen reads its limits.
    /// </summary>
    public void Show()
    {
        this.Init();

        RoomBoss = UIArena_Mercenary.ShowMerBoss;

        Lab_Suggest.text = UnitySingleton<DataManager>.Instance.GetString(RoomBoss.Suggest);

        ShowOnePlayer();
        
        base.gameObject.SetActive(true);
    }

    /// <summary>
    /// 显示玩家信息
    /// </summary>
    private void ShowOnePlayer()
    {
        this.Label_Name.text = UnitySingleton<PlayerManager>.Instance.MainPlayer.DisName;
        this.Label_Lv.text = Helper.SupremeLvNum(UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel).ToString();

        // The IconLv marker appears from OccStage 4 upward.
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.OccStage >= 4)
        {
            this.IconLv.SetActive(true);
        }
        else
        {
            this.IconLv.SetActive(false);
        }

        // The count label restarts at 0 over the room maximum, and HideSelectMer later writes the
        // real count.
        this.Lab_MercenaryNum.text = "0/" + RoomBoss.MaxConvoyCount;

        for(int i=0;i<Item_ArenaMerNum;i++)
        {
            // Slot i is used while i+1 is within MaxConvoyCount, so a maximum of 2 shows slots 0
            // and 1 and hides the other two.
            if (i+1<=RoomBoss.MaxConvoyCount)
            {
                Item_ArenaMers[i].SetData(i);
                Item_ArenaMers[i].Show();
            }
            else
            {
                Item_ArenaMers[i].Hide();
            }
        }
    }

    private void ShowFate()
    {
        Fate.gameObject.SetActive(true);
    }

    public void HideFate()
    {
        Fate.gameObject.SetActive(false);
    }

    /// <summary>
    /// 展示可选佣兵
    /// </summary>
    /// <param name="Race">职业类型,0代表全部</param>
    private void ShowSelectMer(int Race)
    {
        PlayerMers.Clear();

        // Race indexes UIArena_Mercenary.Mer_Race to get the string id for the filter label.
        ChoseType.text = UnitySingleton<DataManager>.Instance.GetString(UIArena_Mercenary.Mer_Race[Race]);

        int[] WantMers = GetAllWantFightMer();


        bool bOver = false;

        // Mercenaries already placed in a slot are skipped. Of the rest, each is kept when Race is
        // 0 or when Race matches the mercenary's type.
        foreach (KeyValuePair<int,YBHeroClientData> mer in UnitySingleton<PlayerManager>.Instance.MainPlayer.myPlayerYBSystem.dicYBHeros)
        {
            bOver = false;
            for(int i=0;i<WantMers.Length;i++)
            {
                if (mer.Value.heroID == WantMers[i])
                {
                    bOver = true;
                    break;
                }
            }

            if (bOver)
                continue;

            if (Race == 0)
            {
                PlayerMers.Add(mer.Value);
            }
            else if(UnitySingleton<DataManager>.Instance.GetYBByID(mer.Value.heroID).type == Race)
            {
                PlayerMers.Add(mer.Value);
            }
        }

        // A pairwise swap sort orders entries by descending level, with ties broken by descending
        // quality. For example, level 5, level 7 quality 2 and level 7 quality 3 end up as 7/q3,
        // 7/q2, 5.
        if (PlayerMers.Count > 1)
        {
            YBHeroClientData temp;
            for (int i = 0; i < PlayerMers.Count - 1; i++)
            {
                for (int j = i + 1; j < PlayerMers.Count; j++)
                {
                    if (PlayerMers[i].heroLv < PlayerMers[j].heroLv || (PlayerMers[i].heroLv == PlayerMers[j].heroLv && UnitySingleton<DataManager>.Instance.GetYBByID(PlayerMers[i].heroID).quality < UnitySingleton<DataManager>.Instance.GetYBByID(PlayerMers[j].heroID).quality))
                    {
                        temp = PlayerMers[j];
                        PlayerMers[j] = PlayerMers[i];
                        PlayerMers[i] = temp;
                    }
                }
            }
        }

        // Wrap indices run from 1-Count up to 0, and OnInitializeitem maps realIndex -k to list
        // position k, so ten entries give -9 to 0. A single entry gets -1.
        Wrap_Select.minIndex = PlayerMers.Count != 1 ? 1 - PlayerMers.Count : -1;
        Wrap_Select.maxIndex = 0;

        // The six fixed rows take the first entries directly, and rows with no entry are hidden.
        for (int i = 0; i < Item_PlayerMerNum;i++)
        {
            if (i >= PlayerMers.Count)
            {
                Item_PlayerMers[i].Hide();
            }
            else
            {
                Item_PlayerMers[i].SetData(PlayerMers[i].heroID,PlayerMers[i].heroLv);
            
            }
        }
        Wrap_Select.onInitializeItem = OnInitializeitem;
        //游戏中，panel的clipOffset或者panel的position的变化，都会影响它下面的UIWrapContent重置所有子对象的位置
        SP_Select.enabled = false;

        // The spring is stopped and the scroll and clip are reset before the panel is placed at y
        // 240, so an earlier scroll position does not carry over into the newly filled list.
        SV_Select.ResetPosition();
        Panel_Select.clipOffset = Vector2.zero;
        Select_Mer.gameObject.SetActive(true);
        Panel_Select.transform.localPosition = new Vector3(0f, 240f, 0f);
    }

    private void OnInitializeitem(GameObject obj, int wrapIndex, int realIndex)
    {
        // With six or fewer entries, the fixed rows already hold the whole list, so recycling does
        // nothing.
        if (PlayerMers.Count < 7)
            return;

        if (obj.name.StartsWith("Item_PlayerMer_"))
        {
            int index = 0;

            // The row number comes from the object name, e.g. Item_PlayerMer_3 is array element 2.
            int.TryParse(obj.name.Replace("Item_PlayerMer_", string.Empty), out index);
            
            // Positive indices lie outside the list, so those rows are hidden. realIndex -4 shows
            // PlayerMers[4], and indices past the end leave the row unchanged.
            if (realIndex > 0)
            {
                Item_PlayerMers[index - 1].Hide();
                return;
            }

            int temp = Mathf.Abs(realIndex);

            if (PlayerMers.Count > temp)
            {
                Item_PlayerMers[index - 1].SetData(PlayerMers[temp].heroID, PlayerMers[temp].heroLv);
            }
        }        
    }

    public void HideSelectMer()
    {
        // The label shows the placed count over the maximum, e.g. "2/3".
        this.Lab_MercenaryNum.text = GetAllWantFightMer().Length + "/" + RoomBoss.MaxConvoyCount;
        Select_Mer.gameObject.SetActive(false);
    }

    private void ShowMerType()
    {
        ObjArenaType.gameObject.SetActive(true);
    }

    private void HideMerType()
    {
        ObjArenaType.gameObject.SetActive(false);
    }

    private void ShowSureTip()
    {
        IntoTips.text = UnitySingleton<DataManager>.Instance.GetString(5701226);
        AreYouSure.gameObject.SetActive(true);
    }

    public void HideSureTip()
    {
        AreYouSure.gameObject.SetActive(false);
    }

    /// <summary>
    /// Collects IDs in slot order from active slots whose ID is nonzero, skipping empty slots.
    /// </summary>
    private int[] GetAllWantFightMer()
    {
        List<int> WantMers = new List<int>();

        for (int i = 0; i < Item_ArenaMerNum;i++ )
        {
            if(Item_ArenaMers[i].gameObject.activeSelf&&Item_ArenaMers[i].ID!=0)
            {
                WantMers.Add(Item_ArenaMers[i].ID);
            }
        }

        return WantMers.ToArray();
    }

    /// <summary>
    /// Raises UITop.bHeroRoomCountDown and UIManager.bHideHeroRoomSkill before sending. It builds
    /// one S_Proper per placed ID and stores the boss index and the IDs on Left_Arena_Mercenary.
    /// </summary>
    private void SendIntoFuBen()
    {
        UITop.bHeroRoomCountDown = true;
        UIManager.bHideHeroRoomSkill = true;
        
        MSGC2S_HEROROOM_SINGLE_ENTER Msg2 = new MSGC2S_HEROROOM_SINGLE_ENTER();

        Msg2.heroindex = RoomBoss.TargetHeroIndex;
        int[] SendMers = GetAllWantFightMer();
        Msg2.num = SendMers.Length;
        Msg2.data = new S_Proper[Msg2.num];

        for(int i=0;i<Msg2.num;i++)
        {
            Msg2.data[i] = new S_Proper(SendMers[i]);
        }

        Left_Arena_Mercenary.MerBoss_Index = RoomBoss.TargetHeroIndex;
        Left_Arena_Mercenary.Mer_Indexs = SendMers;

        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(Msg2));
    }

    public void _OnClick(string name)
    {
        switch (name)
        {
            case "btn_Fate":
                ShowFate();
                break;
            case "btn_IntoFuben":
                // Below the room minimum it shows a tip, below the maximum it asks for
                // confirmation, and otherwise it enters at once. With minimum 1 and maximum 3,
                // zero placed warns, two asks and three enters.
                if (GetAllWantFightMer().Length<UIArena_Mercenary.ShowMerBoss.MinConvoyCount)
                {
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(5701231));
                }
                else if (GetAllWantFightMer().Length < UIArena_Mercenary.ShowMerBoss.MaxConvoyCount)
                {
                    ShowSureTip();
                }
                else
                {
                    SendIntoFuBen();
                }
                break;
            case "Btn_ChoseType":
                ShowMerType();
                break;
            // Btn_TypeN filters by race N, with 0 meaning all, and then closes the race chooser.
            case "Btn_Type0":
                ShowSelectMer(0);
                HideMerType();
                break;
            case "Btn_Type1":
                ShowSelectMer(1);
                HideMerType();
                break;
            case "Btn_Type2":

                ShowSelectMer(2);
                HideMerType();
                break;
            case "Btn_Type3":

                ShowSelectMer(3);
                HideMerType();
                break;
            case "Btn_Type4":
                ShowSelectMer(4);
                HideMerType();
                break;
            case "ObjArenaType":
                HideMerType();
                break;
            case "btn_No":
                HideSureTip();
                break;
            case "btn_Sure":
                // Confirming enters even though fewer than the maximum number of mercenaries are
                // placed.
                SendIntoFuBen();
                break;
            default:
                break;
        }

    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    void FixedUpdate()
    {
        // Opening the picker always starts unfiltered, with race 0.
        if (bSelect)
        {
            bSelect = false;
            ShowSelectMer(0);
        }

        if(bSelectOver)
        {
            bSelectOver = false;
            HideSelectMer();
        }
    }
}
