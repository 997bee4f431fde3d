/*
 * Row components for the hero panels find their child widgets once and fill them from DataManager,
 * GoodsManager and the main player's data. Some report clicks back through static fields of other
 * classes, such as UIYBSystem.SetYBSkillID and UIYBExercise.useGoodID and bcheck. UIYBActive
 * drives the achievement list: it loads the achievements of a chosen type, sorts them by claim
 * state and reuses five Item_YBActive rows through a wrap content as the list scrolls. Its static
 * type is read by those rows when they query state or send a claim. Its static refreshData is
 * polled in FixedUpdate to refresh every row's status.
 */
using System.Collections.Generic;
using UnityEngine;

public class Item_YBExPro : MonoBehaviour {

    private bool bInit = false;

    private UILabel labTest;
    private UILabel labValue;


    void Init()
    {
        if (bInit)return;
        bInit = true;
        labTest = transform.FindChild("_Lab").GetComponent<UILabel>();
        labValue = transform.FindChild("labelvalue").GetComponent<UILabel>();
    }

    /// <summary>
    /// 全部设置
    /// </summary>
    /// <param name="value"></param>
    public void SetShowAllPro(int value)
    {
        // Only the value label changes; the name label keeps whatever text it already had.
        Init();
        labValue.text = value.ToString();
    }

    /// <summary>
    /// 特定显示属性
    /// </summary>
    /// <param name="proIndex"></param>
    /// <param name="curV"></param>
    public void SetData(int proIndex, int curV)
    {
        // The name gets a trailing colon, and the value is formatted by GetAddtionProValue for the
        // property index.
        Init();
        labTest.text = UnitySingleton<DataManager>.Instance.GetAddtionProName(proIndex)+":";
        labValue.text = UnitySingleton<DataManager>.Instance.GetAddtionProValue(proIndex,curV,0);
    }

    /// <summary>
    /// 设置培养册属性
    /// </summary>
    /// <param name="proIndex"></param>
    /// <param name="curV"></param>
    public void SetBookData(int proIndex, int curV)
    {
        // Fills the same two labels in the same way as SetData.
        Init();
        labTest.text = UnitySingleton<DataManager>.Instance.GetAddtionProName(proIndex) + ":";
        labValue.text = UnitySingleton<DataManager>.Instance.GetAddtionProValue(proIndex, curV, 0);
    }


    public void Hide()
    {
        Init();
        gameObject.SetActive(false);
    }
}
public class Item_YBExSkill : MonoBehaviour {

    private bool bInit = false;

    private UISprite Icon;
    private UISprite isLock;
    int curSkillID = 0;
    HeroInfo curHero;

    void Init()
    {
        if (bInit)return;
        bInit = true;
        Icon = transform.FindChild("sprIcon").GetComponent<UISprite>();
        isLock = transform.FindChild("sprLock").GetComponent<UISprite>();
    }

    /// <summary>
    /// 技能ICON设置
    /// </summary>
    /// <param name="hero"></param>
    /// <param name="skillId"></param>
    public void SetData(HeroInfo hero,int skillId)
    {
        Init();
        curHero = hero;
        gameObject.SetActive(true);
        curSkillID = skillId;
        SkillOne skill = UnitySingleton<DataManager>.Instance.GetSkillByID(curSkillID);
        // An unknown skill ID hides the slot.
        if (skill == null)
        {
            Hide();
            return;
        }

        Icon.spriteName = skill.IconName;

        // The lock shows unless the player's skill list for this hero contains this ID. A null
        // list counts as none unlocked.
        List<int> skillList = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerYBSkillByHeroID(curHero.heroID);
        if(skillList != null)
        {
             bool isCheck = skillList.Contains(skillId);
             isLock.gameObject.SetActive(!isCheck);
        }
        else
        {
            isLock.gameObject.SetActive(true);
        }
        

    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// A click publishes the shown skill ID through the static UIYBSystem.SetYBSkillID.
    /// </summary>
    void OnClick()
    {
        UIYBSystem.SetYBSkillID = curSkillID;
    }
}
public class Item_YBList : MonoBehaviour {

    private bool bInit = false;
    const int ItemMaxNum = 4;
    Item_YB[] items = new Item_YB[ItemMaxNum];

    void Init()
    {
        if (bInit) return;
        bInit = true;
        for (int i = 0; i < ItemMaxNum; i++)
        {
            items[i] = transform.FindChild("Item_YB_" + (i + 1)).GetComponent<Item_YB>();
        }
    }

    public void SetData(List<HeroInfo> YBLists)
    {
        Init();
        // num counts slots with no hero. When all four are empty, meaning the list is empty, the
        // whole row is hidden.
        int num  = 0;
        gameObject.SetActive(true);
        for (int i = 0; i < ItemMaxNum; i++)
        {
            if (i<YBLists.Count)
            {
                items[i].gameObject.SetActive(true);
                items[i].SetData(YBLists[i]);
            }
            else
            {
                num++;
                items[i].Hide();
            }
        }
        if (num >= ItemMaxNum)
        {
            Hide();
        }
    }
    //刷新红点
    public void SetRefreshRedTip()
    {
        // Needs Init to have run, through SetData or Hide, so that the slots are filled.
        for (int i = 0; i < ItemMaxNum; i++)
        {
            items[i].CheckRedTip();
        }
    }

	/// <summary>
	/// Like SetRefreshRedTip, this needs Init to have run first, or the slots are still null.
	/// </summary>
	public void SetCheckList(){
		if (items != null) {
			for (int i = 0; i < ItemMaxNum; i++) {
				items[i].SetCheck();
			}
		}

	}

    public void Hide()
    {
        Init();
        for (int i = 0; i < ItemMaxNum; i++) 
        {
            items[i].Hide();
        }
        gameObject.SetActive(false);
    }
}
public class Item_YBPackList : MonoBehaviour {

    private bool bInit = false;
    const int MaxItemNum = 8;
    Item_Good[] items = new Item_Good[MaxItemNum];

    void Init()
    {
        if (bInit)return;
        bInit = true;
        for (int i = 0; i < MaxItemNum; i++)
        {
            items[i] = transform.FindChild("goods"+(i+1)).GetComponent<Item_Good>();
        }
    }

    public void SetData(List<Goods> gds)
    {
        Init();
        for (int i = 0; i < MaxItemNum; i++)
        {
            if (i < gds.Count)
            {
                // Amount is passed as the displayed count. Slots past the end of the list are
                // shown empty.
                items[i].SetData(gds[i], (long)gds[i].Amount, false);
            }
            else
            {
                items[i].ShowEmpty(null);
            }
        }
    }

    /// <summary>
    /// Empties every slot but, unlike Hide, leaves the row active.
    /// </summary>
    public void InitData()
    {
        Init();
        for (int i = 0; i < MaxItemNum; i++)
        {
            items[i].ShowEmpty(null);
        }
    }

    public void Hide()
    {
        Init();
        for (int i = 0; i < MaxItemNum; i++)
        {
            items[i].ShowEmpty(null);
        }
        gameObject.SetActive(false);
    }
}
public class Item_YBSkill : MonoBehaviour {

    SkillOne skill;
    private bool bInit = false;
    private UISprite spr;
    private UILabel labName;
    private UILabel labDes;
    private UILabel labNeed;

    void Init()
    {
        if (bInit)return;
        bInit = true;
        spr =transform.FindChild("Skill_Icon").GetComponent<UISprite>();
        labName = transform.FindChild("Skill_Name").GetComponent<UILabel>();
        labDes = transform.FindChild("labDes").GetComponent<UILabel>();
        labNeed = transform.FindChild("labCondition").GetComponent<UILabel>();
    }


    public void SetData(int skillID)
    {
        Init();
        gameObject.SetActive(true);
        skill = UnitySingleton<DataManager>.Instance.GetSkillByID(skillID);
        // An unknown skill returns after activating the row, leaving its widgets unchanged.
        if (skill == null)return;
        spr.spriteName = skill.IconName;
        labName.text = UnitySingleton<DataManager>.Instance.GetString(skill.SkillName);
        labDes.text = UnitySingleton<DataManager>.Instance.GetString(skill.SkillTypeDesc);
        int lv = 0;

        // The hero is read from the static UIYBSystem.curHero, which must be set before this runs.
        HeroInfo heroData = UIYBSystem.curHero;
        List<Player.YBSKills> skillList = new List<Player.YBSKills>();
        List<int> skillEffectList = new List<int>();
        for (int i = 0; i < heroData.heroLevelInfos.Count; i++)
        {
            HeroLevelInfo info = heroData.heroLevelInfos[i];
            if (!string.IsNullOrEmpty(info.skillIDs))
            {
                skillList.Add(new Player.YBSKills(info.Level, info.skillIDs));
            }
        }

        // The inner break stops only that level's scan, so lv ends as the Level of the last entry
        // that lists the ID. For example, entries at Level 3 and Level 5 both listing it give 5.
        for (int i = 0; i < skillList.Count; i++)
        {
            string[] skillids = skillList[i].skills.Split(',');
            for (int j = 0; j < skillids.Length; j++)
            {
                int skillIDTmp=0;
                if (int.TryParse(skillids[j], out skillIDTmp))
                {
                    if (skillIDTmp == skillID)
                    {
                        lv = skillList[i].lv;
                        break;
                    }
                }
            }
        }
        // With no match, or a match at Level 0, the required level shows 1.
        if (lv == 0)
        {
            lv++;
        }
        labNeed.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(5500552), lv);
            
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

}
public class Item_YBUseGood : MonoBehaviour {

    private bool bInit = false;

    Item_Good goods;
    GameObject Check;
    GameObject Bg;
    int GoodIndex;

    void Init()
    {
        if (bInit)return;
        bInit = true;

        Check =transform.FindChild("Check").gameObject;
        goods = transform.FindChild("Goods1").GetComponent<Item_Good>();
        Bg = transform.FindChild("BG").gameObject;
    }


    public void SetData(int  goodID)
    {
        Init();
        // The check mark is cleared on every fill. UIYBExercise.SetCheckGood must run afterwards
        // to restore the selection.
        Check.SetActive(false);
        GoodIndex = goodID;
        GoodsData goodsdata = UnitySingleton<GoodsManager>.Instance.GetGoods(goodID);
        if (goodsdata == null)
            return;
        goods.SetData(goodsdata, 0, false);
        // The shown count is the player's owned amount, looked up by goods name. An unknown goods
        // ID returns before this and leaves the icon as it was.
        goods.SetNumShow( UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(goodsdata.GoodsName),true);
    }

    /// <summary>
    /// Hides this slot's background and then publishes the selection through UIYBExercise's
    /// statics. That panel's FixedUpdate then calls CheckSelf on both slots.
    /// </summary>
    public void ToCheck()
    {
        Bg.SetActive(false);
        UIYBExercise.useGoodID = GoodIndex;
        UIYBExercise.bcheck = true;
    }

	public void CheckSelf(int gid)
	{
		// Before Init has run (no SetData yet), the slot ignores selection.
		if(bInit)
		{
			Bg.SetActive(gid != GoodIndex);
			Check.SetActive(gid == GoodIndex);
		}
	}
}
public class UIYBActive : MonoBehaviour
{

    bool bInit = false;
    UIPanel myPanel;
    UIScrollView myScrollView;
    SpringPanel mySpringPanel;
    UIMyWrapContent myWrap;
    UIGrid myGrid;

    Transform typeCheck;
    int curtype = 0;
    /// <summary>
    /// The current achievement type, read by Item_YBActive rows for state queries and claims. It is
    /// 0 after Hide.
    /// </summary>
    public static int type = 0;
    /// <summary>
    /// Five physical rows; longer lists reuse them through OnInitializeItem.
    /// </summary>
    const int MaxItemNum = 5;
    Item_YBActive[] items = new Item_YBActive[MaxItemNum];
	List<AchieveItem> AchievesList = new List<AchieveItem>();
	public static bool refreshData = false;


    public void Show()
    {
        Init();
        SetData();
    }

    void Init()
    {
        if (bInit) return;
        bInit = true;
        typeCheck = transform.FindChild("Check");
        myPanel = transform.FindChild("activePanel").GetComponent<UIPanel>();
        myScrollView = transform.FindChild("activePanel").GetComponent<UIScrollView>();
        mySpringPanel = transform.FindChild("activePanel").GetComponent<SpringPanel>();
        myWrap = transform.FindChild("activePanel").GetComponent<UIMyWrapContent>();
        myGrid = transform.FindChild("activePanel").GetComponent<UIGrid>();

        myWrap.InitThis();
        // The wrap callback is attached once, inside Init.
        myWrap.onInitializeItem = OnInitializeItem;

        for (int i = 0; i < MaxItemNum; i++)
        {
            items[i] = transform.FindChild("activePanel/Item" + (i + 1)).GetComponent<Item_YBActive>();
        }

    }
    void SetData()
    {

        // Show always opens type 1 and moves the highlight to the first tab position.
        type = 1;
        typeCheck.localPosition = new Vector3(-480, -310, 0);
        SetActiveList(1);
    }



    public void _OnClick(string name)
    {
        if (name.StartsWith("Btn_"))
        {
            // The button name must end in an integer, or int.Parse throws. "Btn_3" gives type 3
            // and moves the highlight to x = 200*2 - 480 = -80.
            int index = int.Parse(name.Replace("Btn_", string.Empty));
            typeCheck.localPosition = new Vector3(200*(index-1) - 480, -310, 0);
            type = index;
            SetActiveList(index);
        }
		
    }
		
	//成就排序：可领取--不可领取--已领取
	int SortActive(AchieveItem A,AchieveItem B)
	{
		// Returns -1 when A goes first: state 1 before any other state, state 0 before state 2,
		// and ascending ID within equal states 0, 1 or 2. Every other pair returns 1. It reads the
		// static type, which must be set before sorting.
		if (A == null || B == null)return 0;

		int aState=UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerYBAchieventState(type,A.ID);
		int bState=UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerYBAchieventState(type,B.ID);
			if(aState==1 && bState!=1)
			{
				return -1;
			}
			else if(aState==0 && bState==2)
			{
				return -1;
			}
			else if(aState==0 && bState==0)
			{
				if(A.ID<B.ID)
				{
					return -1;
				}
			}
			else if(aState==1 && bState==1)
			{

				if(A.ID<B.ID)
				{
					return -1;
				}
			}
			else if(aState==2 && bState==2)
			{
				if(A.ID<B.ID)
				{
					return -1;
				}
			}
   		    return 1;
	}
    /// <summary>
    /// 设置成就列表
    /// </summary>
    /// <param name="Type"></param>
    void SetActiveList(int Type)
    {


        /*******获取成就信息*******/
        AchievesList.Clear();
        // The list is replaced with DataManager's list for this type. A null result returns and
        // leaves the rows as they were.
        AchievesList = UnitySingleton<DataManager>.Instance.GetYBAchievesItemByType(Type);
        if(AchievesList==null)
        {
            return;
        }

		AchievesList.Sort(SortActive);

        // The wrap index range runs from 0 down to 1 - Count, so 12 achievements give realIndex
        // values from 0 to -11.
        myWrap.maxIndex = 0;
        myWrap.minIndex = 1 - AchievesList.Count;

        // With more than five, wrapping is enabled and the first five rows are filled. Otherwise
        // rows past the count are hidden.
        if (AchievesList.Count > 5)
        {
            myWrap.enabled = true;
            for (int i = 0; i < 5; i++)
            {
                items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i, 0);
                items[i].gameObject.SetActive(true);
                items[i].SetData(AchievesList[i]);
            }
        }
        else
        {
            for(int i = 0; i < 5;i ++)
            {
                items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i, 0);
                if(i >= AchievesList.Count)
                {
                    items[i].Hide();
                }
                else
                {
                    items[i].gameObject.SetActive(true);
                    items[i].SetData(AchievesList[i]);
                }
            }
        }

        // The spring is stopped, the clip offset zeroed and the panel put back at y = 175, so each
        // new list starts from its first row.
        mySpringPanel.enabled = false;
        myPanel.clipOffset = Vector2.zero;
        myScrollView.ResetPosition();
        myPanel.transform.localPosition = new Vector3(0, 175, 0);

    }

    public void Hide()
    {
        type = 0;
        gameObject.SetActive(false);
    }

    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        // Ignored when the list fits in five rows, or before Init.
        if (AchievesList.Count<6 || !bInit)return;
        if(go.name.StartsWith("Item"))
        {
            int index = 0;
            // The row comes from the GameObject name: "Item3" gives index 3 and row items[2].
            int.TryParse(go.name.Replace("Item",string.Empty), out index);
            // A positive realIndex lies before the list's start, so that row is hidden. Otherwise
            // its absolute value picks the entry: realIndex -7 shows AchievesList[7].
            if (realIndex >0) //往上拉
            {
                items[index-1].gameObject.SetActive(false);
                return;
            }
            int real = Mathf.Abs(realIndex);
            if (AchievesList.Count > real)
            {
                items[index-1].SetData(AchievesList[real]);
            }
        }
    }
    //刷新领取状态
    void ShowUpdate()
    {
        // Refreshes only each row's status objects, not its text or rewards.
        for (int i = 0; i < MaxItemNum; i++)
        {
            items[i].SetState();
        }
    }

    void FixedUpdate()
    {
		// refreshData is set from outside, checked every physics step and cleared once handled.
		if(refreshData)
		{
            ShowUpdate();
            refreshData = false;
        }
    }

}
