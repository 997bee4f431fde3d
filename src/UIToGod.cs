/*
 * Runs a three-tab equipment panel for the main player's equipped goods. It gathers the equipped
 * goods, filters and sorts them for the active tab (curtype), and shows them in a recycled
 * scrolling list. The first entry becomes the current item, and the panel shows that item's
 * effects, skill, costs and action button. The button checks material or gold counts and then
 * sends one of three client-to-server messages. Static fields (CurHSGood, CurHSPosInfo, curtype
 * and the refresh flags) let other code ask for redraws, which FixedUpdate picks up on the next
 * physics step. ShowUI must run first because Init caches every child reference once.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UIToGod : MonoBehaviour
{
    /// <summary>
    /// Number of pooled rows in the skill-choice popup. Skill lists longer than this are shown by
    /// recycling those rows through myWrap2 and OnInitializeItem2.
    /// </summary>
    const int MaxItemSkill = 4;
    /// <summary>
    /// Number of pooled rows in the equipment list. Longer lists rely on OnInitializeItem to
    /// recycle these rows.
    /// </summary>
    const int MaxItemNum = 6;
    /// <summary>
    /// Set by the first Init so the child lookups run only once. Both wrap callbacks ignore calls
    /// until it is true.
    /// </summary>
    bool bInit = false;
    GameObject lab_cost;
    GameObject btnMake;
    UILabel curLabName;
    /// <summary>
    /// Large slot that shows CurHSGood. Its children hold the name label and the success particle
    /// played by ShowResult.
    /// </summary>
    Item_Good curGood;
    UIPanel PanelList;
    SpringPanel SpringP;



    // 中部详细数据信息
    UILabel labExplain;
    /// <summary>
    /// SetShowData gives lab_btnMake and lab_btnMakeEnd the same tab-specific text.
    /// </summary>
    UILabel lab_btnMake;
    UILabel lab_btnMakeEnd;
    UILabel lab_costText;
    /// <summary>
    /// Cost sprite and its amount label. They are used only by the HSchaijie tab, where the sprite
    /// is moved to follow the printed width of lab_costText.
    /// </summary>
    Transform CostIcon;
    UILabel lab_Cost;
    /// <summary>
    /// Red dots on the first and second tab buttons. They show HSRedTip and SkillRedTip as computed
    /// by CheckRedTip.
    /// </summary>
    GameObject RedHS;
    GameObject RedJiNengXQ;
    /// <summary>
    /// Tab marker. SetShowData moves it to x 0, 160 or 320 to sit under the active tab.
    /// </summary>
    Transform objcheck;

    /// <summary>
    /// Selects the tab layout. SetShowData returns without changes for Null.
    /// </summary>
    public enum HsType
    {
        Null,
        HS,
        Skill,
        HSchaijie,
    }

    /// <summary>
    /// Static, so the selected tab persists between showings until Hide or the first Init resets it
    /// to HS.
    /// </summary>
    public static HsType curtype = HsType.HS;

    /// <summary>
    /// Effect area of the middle column. It holds the effect and suit table plus the single-skill
    /// block, and the HSchaijie tab hides it.
    /// </summary>
    Transform proinfo;
    Transform table;
    Transform skillpro;
    /// <summary>
    /// Skill-choice popup. It stays hidden until the CurHsSKill click and is closed by
    /// HideCheckPor.
    /// </summary>
    Transform SkillCheckPro;
    UISprite bg;

    // 当前激活技能Icon
    UISprite curskillIcon;
    UISprite centerIcon;
    UILabel centerLabName;
    UILabel centerLabDec;
    UILabel LabSuitpro;
    UILabel SkillLab;
    UILabel LabNoEffect;
    UILabel LabNoEqupip;



    /// <summary>
    /// The two effect rows, filled with indexes 0 and 1 by SetCenterList.
    /// </summary>
    UIHSEffect[] hsEffects=new UIHSEffect[2];
    /// <summary>
    /// Suit rows and their original prefab positions. SuitsPro is captured in Init so SetSuitData
    /// can restore the rows before restacking them.
    /// </summary>
    Item_hsSuit[] itemSuits = new Item_hsSuit[3];
    Vector3[] SuitsPro = new Vector3[3];
    /// <summary>
    /// Three cost slots. Their x spacing depends on the tab: 120 units apart from -350, or 200
    /// apart from -250 for HSchaijie.
    /// </summary>
    Item_Good[] itemCost = new Item_Good[3];
    Item_hsSkill[] item2 = new Item_hsSkill[MaxItemSkill];
    Item_hszb[] items = new Item_hszb[MaxItemNum];
    /// <summary>
    /// Filled and sorted by SetEquipGood for the active tab. Index 0 becomes CurHSGood in
    /// SetBaseData.
    /// </summary>
    List<Goods> equipList = new List<Goods>();
    /// <summary>
    /// Public static. SetBaseData assigns both, and CurHSPosInfo may be null even when CurHSGood is
    /// set if no table entry matches.
    /// </summary>
    public static HuaShenPosInfo CurHSPosInfo;
    public static Goods CurHSGood;
       /// <summary>
       /// Cooldown for the success particle. After it plays, canPlayEffect stays false until
       /// FixedUpdate has counted EffectTime down from 0.4 seconds.
       /// </summary>
       ParticleSystem HSOKEffect;
       float EffectTime = 0.4f;
       bool canPlayEffect = true;

       /// <summary>
       /// Static request flags that FixedUpdate checks every physics step. RefreshRightList starts
       /// at 1, so the first step after showing syncs the list selection.
       /// </summary>
       public static bool RefreashData = false;
       public static int RefreshRightList = 1;
       UIScrollView panelView2;
       UIMyWrapContent myWrap2;


       UIScrollView panelView;
      UIMyWrapContent myWrap;
       /// <summary>
       /// When positive, holds a skill ID chosen in the popup. FixedUpdate closes the popup, copies
       /// the ID into CurSkillID and CheckID, redraws, and then sets it back to 0.
       /// </summary>
       public static int isCloseCheckPro = 0;
       /// <summary>
       /// Skill that MakeHS validates and _SendMsgUp sends for the Skill tab. FixedUpdate resets it
       /// to the current good's learned skill, or 0 if it has none.
       /// </summary>
       public static int CurSkillID;
       /// <summary>
       /// Skill picked in the popup but not yet learned, with 0 meaning none. SetCenterSkill
       /// previews it and the Skill tab shows its cost from it.
       /// </summary>
       int CheckID = 0;
       /// <summary>
       /// ID strings from splitting HSSkillID on commas. It stays null until SetHsSkillPro finds a
       /// table entry.
       /// </summary>
       string[] skills;
       public static bool refreshRedTip = false;
       /// <summary>
       /// Order matters. Init caches the children, SetBaseData picks CurHSGood and CurHSPosInfo,
       /// and SetShowData reads both. Setting RefreshRightList makes the next FixedUpdate mark the
       /// selected row and clear CheckID.
       /// </summary>
       public void ShowUI()
       {
           Init();

           SetBaseData();

           SetShowData(curtype);
           CheckRedTip();
           RefreshRightList = 1;
           gameObject.SetActive(true);
       }

       /// <summary>
       /// Looks up every child by a fixed path, so a renamed child in the prefab makes its
       /// FindChild return null and the chained GetComponent throw.
       /// </summary>
       void Init()
       {
           if (bInit) return;
           bInit = true;
           PanelList = transform.FindChild("Panel_HS").GetComponent<UIPanel>();
           SpringP = transform.FindChild("Panel_HS").GetComponent<SpringPanel>();
           panelView = transform.FindChild("Panel_HS").GetComponent<UIScrollView>();
           myWrap = transform.FindChild("Panel_HS").GetComponent<UIMyWrapContent>();
           myWrap.InitThis();
           // Hooks row recycling. The callback returns early until bInit is set, which is already
           // true at this point.
           myWrap.onInitializeItem = OnInitializeItem;
           // Rows named Item_ZB_1 to Item_ZB_6 go to index i, so OnInitializeItem can map a name
           // suffix minus one back to its slot.
           for (int i = 0; i < MaxItemNum; i++)
           {
               items[i] = panelView.transform.FindChild("Item_ZB_" + (i + 1)).GetComponent<Item_hszb>();
           }

           btnMake = transform.FindChild("Btn_Make").gameObject;
           // Hidden until SetShowData decides whether the current tab and item allow an action.
           btnMake.gameObject.SetActive(false);
           lab_btnMake = btnMake.transform.FindChild("_Label").GetComponent<UILabel>();
           lab_btnMakeEnd = transform.FindChild("Btn_MakeEnd/_Label").GetComponent<UILabel>();
           curGood = transform.FindChild("Item_GoodHS").GetComponent<Item_Good>();
           curLabName = curGood.transform.FindChild("Lab_GoodsName").GetComponent<UILabel>();
           bg = transform.FindChild("Frame/bg").GetComponent < UISprite>() ;
           proinfo = transform.FindChild("ProInfo");
           LabNoEffect = proinfo.transform.FindChild("HSNoEffect").GetComponent<UILabel>();
           table = proinfo.transform.FindChild("Panel/Tabel");
           skillpro = proinfo.transform.FindChild("Skillpro");
           centerIcon = skillpro.transform.FindChild("Item_SKill/sprIcon").GetComponent <UISprite>();
           centerLabName = skillpro.transform.FindChild("Lab_skill").GetComponent<UILabel>();
           centerLabDec = skillpro.transform.FindChild("Lab_skillEffect").GetComponent<UILabel>();
           LabNoEqupip = transform.FindChild("Frame/_LabNoEquip").GetComponent<UILabel>();
           objcheck = transform.FindChild("Tog/Check");
           RedHS = transform.FindChild("Tog/Btn_HS_1/Icon_red").gameObject;
           RedJiNengXQ = transform.FindChild("Tog/Btn_HS_2/Icon_red").gameObject;
           labExplain = transform.FindChild("Frame/_Lab").GetComponent<UILabel>();
           curskillIcon = transform.FindChild("CurHsSKill/sprIcon").GetComponent<UISprite>();
           // One loop fills the suit rows HSSuit1 to HSSuit3 and the cost slots Item_Cost1 to
           // Item_Cost3. It also snapshots each suit row's starting position into SuitsPro.
           for (int i=0;i<3;i++)
           {
               itemSuits[i] = proinfo.FindChild("Panel/Tabel/Item_Suit/HSSuit" + (i + 1)).GetComponent<Item_hsSuit>();
               itemCost[i] = transform.FindChild("Item_Cost" + (i + 1)).GetComponent<Item_Good>();
               SuitsPro[i] = itemSuits[i].transform.localPosition;
           }
           hsEffects[0] = proinfo.FindChild("Panel/Tabel/Item_Pro1").GetComponent<UIHSEffect>();
           hsEffects[1] = proinfo.FindChild("Panel/Tabel/Item_Pro2").GetComponent<UIHSEffect>();
           LabSuitpro = table.FindChild("Item_Suit/Label_type").GetComponent<UILabel>();
           lab_cost = transform.FindChild("Lab_HSCJ").gameObject;
           lab_costText = transform.FindChild("Lab_HSCJ/Lab_CJ").GetComponent<UILabel>();
           CostIcon = transform.FindChild("Lab_HSCJ/Sprite").transform;
           lab_Cost = CostIcon.FindChild("Lab_Coust").GetComponent<UILabel>();

           SkillCheckPro = transform.FindChild("HsSKill_pro").transform;
           SkillLab = SkillCheckPro.FindChild("Label").GetComponent<UILabel>();
           panelView2 = SkillCheckPro.FindChild("Panel_Skill").GetComponent<UIScrollView>();
           myWrap2 = SkillCheckPro.FindChild("Panel_Skill").GetComponent<UIMyWrapContent>();
           myWrap2.InitThis();
           myWrap2.onInitializeItem = OnInitializeItem2;
           // Popup rows Item_SKill1 to Item_SKill4 follow the same index-from-name scheme as the
           // equipment rows.
           for (int i = 0; i < MaxItemSkill; i++)
           {
               item2[i] = panelView2.transform.FindChild("Item_SKill" + (i + 1)).GetComponent<Item_hsSkill>();

           }
           SkillCheckPro.gameObject.SetActive(false);
           HSOKEffect = curGood.transform.FindChild("effect_hs").GetComponent<ParticleSystem>();
           // Shows the flags left by the last CheckRedTip. Later changes reach these dots only
           // through refreshRedTip in FixedUpdate.
           RedHS.gameObject.SetActive(HSRedTip);
           RedJiNengXQ.gameObject.SetActive(SkillRedTip);
           curtype = HsType.HS;
       }

       /// <summary>
       /// Rebuilds equipList for curtype and takes its first entry as the current good. The
       /// position info is looked up by step level, equip type and star level. With an empty list
       /// both statics become null, which SetShowData shows as an empty slot.
       /// </summary>
       void SetBaseData()
       {
           SetEquipGood();
           if (equipList.Count > 0)
           {
               CurHSGood = equipList[0];
               CurHSPosInfo = DataManager.Instance.GetHuaShenPosInfo(CurHSGood.GetStepLV(), CurHSGood.GetEquipType(), CurHSGood.GetStarLv());
           }
           else
           {
               CurHSGood = null;
               CurHSPosInfo = null;
           }
           SetListData();
       }
       /// <summary>
       /// Recycles popup rows. realIndex runs from 0 down to minIndex, and a row at realIndex -k
       /// shows skills[k]; positive indexes hide the row. For example, with 6 skills minIndex is
       /// -5, and a row given -4 shows skills[4]. Lists of four or fewer skills are fully laid out
       /// by SetHsSkillPro, so they return here.
       /// </summary>
       void OnInitializeItem2(GameObject go, int wrapIndex, int realIndex)
       {
           if (skills.Length < 5 || !bInit)
               return;
           if (go.name.StartsWith("Item_SKill"))
           {
               int index = 0;
               // Reads the slot number from the row name. For example, "Item_SKill3" gives 3,
               // which maps to item2[2]. A name without a number leaves index at 0.
               int.TryParse(go.name.Replace("Item_SKill", string.Empty), out index);
               if (realIndex > 0)
               {
                   item2[index - 1].gameObject.SetActive(false);
                   return;
               }

               int inex = Mathf.Abs(realIndex);
               if (skills.Length > inex)
               {
                   int id = 0;
                   if (int.TryParse(skills[inex], out id))
                   {
                       item2[index - 1].SetData(id);
                   }
               }

           }
       }

       /// <summary>
       /// Opens the popup only for a current good that has no learned skill yet. It finds the skill
       /// list by equip type (from OrgName) and step level (from GoodIndex), then fills up to four
       /// rows spaced 85 units apart and resets the scroll position.
       /// </summary>
       void SetHsSkillPro()
       {
           if (CurHSGood == null)
               return;
           if (CurHSGood.GetAddValue((int)EGOODS_ADDON_PRO.EGAP_HUASHEN_SKILLID) > 0)
               return;
           SkillCheckPro.gameObject.SetActive(true);
           // Cleared before the lookup so the skill list belongs only to the current good.
           skills = null;
           SkillLab.text = DataManager.Instance.GetString(5500367);
           int step = GoodsManager.Instance.GetGoodsStepLv(CurHSGood.GoodIndex);
           int effectIndex = GoodsManager.Instance.GetGoodsEquipType(CurHSGood.OrgName);
           HuaShenSkillEquipStep hss = DataManager.Instance.GetHSSkillStep(effectIndex, step);
           if (hss == null)
               return;
           skills = hss.HSSkillID.Split(',');
            // maxIndex 0 and minIndex 1 - count give count slots. For example, 7 skills give
            // realIndex -6 through 0.
            myWrap2.maxIndex = 0;
           if (skills.Length > MaxItemSkill)
           {
               myWrap2.minIndex = 1 - skills.Length;
               for (int i = 0; i < MaxItemSkill; i++)
               {
                   int skillID = 0;
                   if (int.TryParse(skills[i], out skillID))
                   {
                       item2[i].gameObject.SetActive(true);
                       // Places rows top to bottom, so row 3 sits at y -255.
                       item2[i].transform.localPosition = new Vector3(0,(float) -85 * i,0);
                       item2[i].SetData(skillID);
                   }
               }
               panelView2.ResetPosition();
           }
           else
           {
               myWrap2.minIndex = 1 - skills.Length;
               for (int i = 0; i < MaxItemSkill; i++)
               {
                   // Pooled rows beyond the skill count are still positioned, then hidden.
                   if (i >= skills.Length)
                   {
                       item2[i].transform.localPosition = new Vector3(0, (float) -85 * i, 0);
                       item2[i].Hide();
                       continue;
                   }
                   int skillID = 0;
                   // An entry that does not parse as an int leaves its row as it was.
                   if (int.TryParse(skills[i], out skillID))
                   {
                       item2[i].gameObject.SetActive(true);
                       item2[i].transform.localPosition = new Vector3(0, (float) -85 * i, 0);
                       item2[i].SetData(skillID);
                   }
               }
               panelView2.ResetPosition();
           }
       }
       /// <summary>
       /// Recycles equipment rows using the same negative-realIndex scheme as OnInitializeItem2. It
       /// only acts once the list holds more than MaxItemNum goods, because SetListData fills every
       /// entry directly when the list fits.
       /// </summary>
       void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
       {
           if (equipList.Count < MaxItemNum +1|| !bInit)
               return;
           if (go.name.StartsWith("Item_ZB_"))
           {
               int index = 0;
               int.TryParse(go.name.Replace("Item_ZB_", string.Empty), out index);
               if (realIndex > 0)
               {
                   items[index - 1].gameObject.SetActive(false);
                   return;
               }
               int inex = Mathf.Abs(realIndex);
               if (equipList.Count > inex)
               {
                   items[index - 1].SetData(equipList[inex]);
               }

           }
       }

       static bool haveRedTip;
       /// <summary>
       /// Each read recomputes all flags through CheckRedTip. A value written by the setter is
       /// overwritten on the next read.
       /// </summary>
       public static bool HaveRedTip
       {
           get
           {
               CheckRedTip();
               return haveRedTip;
           }
           set
           {
               haveRedTip = value;
           }

       }

       static bool HSRedTip;

        static bool SkillRedTip;
       /// <summary>
       /// Clears all three flags, then collects the goods equipped in every slot from EPOS_WEAPON
       /// up to EPOS_MAX. HSCheck and SkillCheck set the flags from that list. With no main player,
       /// every flag stays false.
       /// </summary>
       public static void CheckRedTip()
       {
           haveRedTip = false;
           HSRedTip = false;
           SkillRedTip = false;
           List<Goods> ret = new List<Goods>();
           if (PlayerManager.Instance.MainPlayer == null)
               return;
           
           for (EQUIP_POS ep = EQUIP_POS.EPOS_WEAPON; ep < EQUIP_POS.EPOS_MAX; ep++)
           {
               Goods good = PlayerManager.Instance.MainPlayer.GetEquipment(ep);
               if (good != null)
               {
                   ret.Add(good);
               }
           }
           HSCheck(ret);
           SkillCheck(ret);
       }

      

        /// <summary>
        /// Sets haveRedTip and HSRedTip if any good whose EGAP_HUASHEN_STATE is still 0 has every
        /// material at or above its needed count. It stops at the first such good. A table entry
        /// with no materials counts as satisfied, because 0 equals 0.
        /// </summary>
        static void HSCheck( List<Goods> equips)
       {
           if (equips.Count <= 0)
               return;
           for (int i = 0; i < equips.Count; i++)
           {
               if (equips[i].GetAddValue((int)EGOODS_ADDON_PRO.EGAP_HUASHEN_STATE) > 0)
                   continue;
               HuaShenPosInfo HSPInfo = DataManager.Instance.GetHuaShenPosInfo(equips[i].GetStepLV(),
                                                                               equips[i].GetEquipType(),
                                                                               equips[i].GetStarLv());
               if (HSPInfo == null)
                   continue;
               int haveCount = 0;
               for (int j = 0; j < HSPInfo.materInfo.Count; j++)
               {
                   uint goodsCount = PlayerManager.Instance.MainPlayer.GetSameGoodsNum(HSPInfo.materInfo[j].goodsIndex);
                   if (goodsCount >= HSPInfo.materInfo[j].goodsNeedNum)
                   {
                       haveCount++;
                   }

               }
               if (haveCount == HSPInfo.materInfo.Count)
               {
                   haveRedTip = true;
                   HSRedTip = true;
                   return;
               }
           }
       }

       
        /// <summary>
        /// Looks only at goods whose EGAP_HUASHEN_STATE is nonzero and whose skill ID is not set.
        /// For each skill listed for the good's type and step, owning at least HSSkillCount of that
        /// skill's item sets the flags. A null step entry ends the scan for all remaining goods.
        /// </summary>
        static void SkillCheck(List<Goods> equips)
       {
           if (equips.Count <= 0)
               return;
           for (int i = 0; i < equips.Count; i++)
           {
               if (equips[i].GetAddValue((int)EGOODS_ADDON_PRO.EGAP_HUASHEN_STATE) == 0)
                   continue;
               if (equips[i].GetAddValue((int)EGOODS_ADDON_PRO.EGAP_HUASHEN_SKILLID) > 0)
                   continue;
               HuaShenSkillEquipStep HSPInfo = DataManager.Instance.GetHSSkillStep(equips[i].GetEquipType(), equips[i].GetStepLV());
               // The required count comes from the skill-level-1 step entry, whatever the listed
               // skill's own level is.
               HuaShenStepInfo hssInfo = DataManager.Instance.GetHSSkillStepByStepLv(equips[i].GetStepLV(), 1);
               if (HSPInfo == null)
                   return;
               string[] ids = HSPInfo.HSSkillID.Split(',');

               for (int j = 0; j < ids.Length; j++)
               {
                   int skillID = 0;
                   if (int.TryParse(ids[j], out skillID))
                   {
                       HSSkillInfo skillInfo = DataManager.Instance.GetHSSkillByID(skillID);
                       uint goodsCount = PlayerManager.Instance.MainPlayer.GetSameGoodsNum(skillInfo.HSSkilleff.HSSkillIndex);

                       if (goodsCount >= hssInfo.HSSkillCount)
                       {
                           haveRedTip = true;
                           SkillRedTip = true;
                           return;
                       }
                   }
                   
               }

           }
       }

        /// <summary>
        /// Resets the popup choice, the tab and the list before deactivating. CurHSGood and
        /// CurHSPosInfo stay as they were until the next SetBaseData.
        /// </summary>
        public void Hide()
        {
            CheckID = 0;
            HideCheckPor();
            curtype = HsType.HS;
            equipList.Clear();
            gameObject.SetActive(false);
        }

        public void HideCheckPor()
        {
            SkillCheckPro.gameObject.SetActive(false);
        }
      /// <summary>
      /// Handles clicks by object name and ignores them all when there is no main player. Each tab
      /// button sets curtype, rebuilds the list, closes the popup and redraws. Btn_HS_2 keeps
      /// CheckID, so a skill picked earlier stays previewed.
      /// </summary>
      public void _OnClick(string name)
       {
           if (PlayerManager.Instance.MainPlayer == null)
               return;
           switch (name)
           {

                    
               case "Btn_Help":
                   ShowHelp();
                   break;
               case "Btn_Make":
                   MakeHS();
                   break;
               case "Btn_Close":
                   HideCheckPor();
                   break;
               case "CurHsSKill":
                   SetHsSkillPro();
                   break;
               case "Btn_HS_1":
                   curtype = HsType.HS;
                   CheckID = 0;
                       SetBaseData();

                       HideCheckPor();
                       SetShowData(curtype);
                   break;
               case "Btn_HS_2":
                   curtype = HsType.Skill;
                       SetBaseData();

                       HideCheckPor();
                       SetShowData(curtype);
                   break;
               case "Btn_HS_3":
                   curtype = HsType.HSchaijie;
                   CheckID = 0;
                      
                       SetBaseData();
                       HideCheckPor();
                       SetShowData(curtype);
                   break;

           }
       }




      /// <summary>
      /// Sorts for the Skill tab. Goods without a learned skill come before goods with one. Among
      /// goods that have one, the weapon comes first, then lower EquipPos. Among goods without one,
      /// those that SortNeed says can afford a skill come first, then the same position order. It
      /// returns 0 when either good's data is missing.
      /// </summary>
      int SortSkill(Goods A, Goods B)
      {

          GoodsData gdA = GoodsManager.Instance.GetGoods(A.OrgName);
          GoodsData gdB = GoodsManager.Instance.GetGoods(B.OrgName);
          if (gdA == null || gdB == null)
              return 0;
          if (A.GetAddValue((int)EGOODS_ADDON_PRO.EGAP_HUASHEN_SKILLID) == 0 &&
              B.GetAddValue((int)EGOODS_ADDON_PRO.EGAP_HUASHEN_SKILLID) > 0)
              return -1;
          if (A.GetAddValue((int)EGOODS_ADDON_PRO.EGAP_HUASHEN_SKILLID) > 0 &&
              B.GetAddValue((int)EGOODS_ADDON_PRO.EGAP_HUASHEN_SKILLID) == 0)
              return 1;

          if (A.GetAddValue((int)EGOODS_ADDON_PRO.EGAP_HUASHEN_SKILLID) > 0 &&
              B.GetAddValue((int)EGOODS_ADDON_PRO.EGAP_HUASHEN_SKILLID) > 0)
          {
              if (gdA.EquipPos == EQUIP_POS.EPOS_WEAPON)
                  return -1;
              if (gdB.EquipPos == EQUIP_POS.EPOS_WEAPON)
                  return 1;
              if (gdA.EquipPos < gdB.EquipPos)
              {
                  return -1;
              }
              else if (gdA.EquipPos > gdB.EquipPos)
              {
                  return 1;
              }
              else
              {
                  return 1;
              }
          }



          if (SortNeed(A) && !SortNeed(B))
          {
              return -1;
          }
          if (!SortNeed(A) && SortNeed(B))
          {
              return 1;
          }



          if (gdA.EquipPos == EQUIP_POS.EPOS_WEAPON)
              return -1;
          if (gdB.EquipPos == EQUIP_POS.EPOS_WEAPON)
              return 1;
          if (gdA.EquipPos < gdB.EquipPos)
          {
              return -1;
          }
          else if (gdA.EquipPos > gdB.EquipPos)
          {
              return 1;
          }
          else
          {
              return 1;
          }

      }

      /// <summary>
      /// Returns true when any numeric skill ID listed for the good's equip type and step has at
      /// least the level-1 HSSkillCount of its item in the bag. Entries that do not parse are
      /// skipped.
      /// </summary>
      bool SortNeed(Goods equip)
      {
          HuaShenSkillEquipStep HSPInfo = DataManager.Instance.GetHSSkillStep(equip.GetEquipType(), equip.GetStepLV());
          HuaShenStepInfo hssInfo = DataManager.Instance.GetHSSkillStepByStepLv(equip.GetStepLV(), 1);
          if (HSPInfo == null)
              return false;

              string[] ids = HSPInfo.HSSkillID.Split(',');
              for (int i = 0; i < ids.Length; i++)
              {
                  int skillID = 0;
                  if (int.TryParse(ids[i], out skillID))
                  {


                      HSSkillInfo skillInfo = DataManager.Instance.GetHSSkillByID(skillID);
                      uint goodsCount = PlayerManager.Instance.MainPlayer.GetSameGoodsNum(skillInfo.HSSkilleff.HSSkillIndex);
                      if (goodsCount >= hssInfo.HSSkillCount)
                      {
                          return true;
                      }

                  }
              }
  
          return false;
      }
      /// <summary>
      /// Returns true when the bag holds strictly more than goodsNeedNum of every material. Holding
      /// exactly the needed number returns false. An empty material list returns true.
      /// </summary>
      bool SortFont(Goods equip)
      {
          HuaShenPosInfo HSPInfo = DataManager.Instance.GetHuaShenPosInfo(equip.GetStepLV(), equip.GetEquipType(), equip.GetStarLv());
   
       
              if (HSPInfo == null)
              return false;
              int haveCount = 0;
              for (int j = 0; j < HSPInfo.materInfo.Count; j++)
              {
                  uint goodsCount = PlayerManager.Instance.MainPlayer.GetSameGoodsNum(HSPInfo.materInfo[j].goodsIndex);
                  if (goodsCount > HSPInfo.materInfo[j].goodsNeedNum)
                  {
                      haveCount++;
                  }

              }
              if (haveCount == HSPInfo.materInfo.Count)
              {
                  return true;
              }
          
       
          return false;
      }
       /// <summary>
       /// Sorts for the HS tab. A good is eligible when its star level is above 1 and its step
       /// level is above 5, and eligible goods come first. For example, A at star 2, step 6 comes
       /// before B at star 3, step 5. Ineligible goods are ordered weapon first, then by EquipPos.
       /// Among eligible goods, state 0 comes before nonzero state, and goods in state 0 are
       /// ordered by SortFont, then by position.
       /// </summary>
       int SortEquip(Goods A, Goods B)
       {
           GoodsData gdA = GoodsManager.Instance.GetGoods(A.OrgName);
           GoodsData gdB = GoodsManager.Instance.GetGoods(B.OrgName);
           if (gdA == null || gdB == null)
               return 0;

           // The eligibility test is written both as star > 1 && step > 5 and as its negation,
           // star < 2 || step < 6. The two forms must stay exact opposites for the tiers to stay
           // consistent.
           if (A.GetStarLv() > 1 && A.GetStepLV() > 5)
           {
               if (B.GetStarLv() < 2 || B.GetStepLV() < 6)
                   return -1;
           }
          
           if (A.GetStarLv() < 2 || A.GetStepLV() < 6)
           {
               if (B.GetStarLv() > 1 && B.GetStepLV() > 5)
                   return 1;
           }
           


           if (A.GetStarLv() < 2 || A.GetStepLV() < 6)
           {
               if (B.GetStarLv() < 2 || B.GetStepLV() < 6)
               {
                   if (gdA.EquipPos == EQUIP_POS.EPOS_WEAPON)
                       return -1;
                   if (gdB.EquipPos == EQUIP_POS.EPOS_WEAPON)
                       return 1;
                   if (gdA.EquipPos < gdB.EquipPos)
                   {
                       return -1;
                   }
                   else if (gdA.EquipPos > gdB.EquipPos)
                   {
                       return 1;
                   }
                   else
                   {
                       return 1;
                   }

               }
           }


           if (A.GetAddValue((int)EGOODS_ADDON_PRO.EGAP_HUASHEN_STATE) == 0 &&
               B.GetAddValue((int)EGOODS_ADDON_PRO.EGAP_HUASHEN_STATE) > 0)
               return -1;
           if (A.GetAddValue((int)EGOODS_ADDON_PRO.EGAP_HUASHEN_STATE) > 0 &&
               B.GetAddValue((int)EGOODS_ADDON_PRO.EGAP_HUASHEN_STATE) == 0)
               return 1;

           if (A.GetAddValue((int)EGOODS_ADDON_PRO.EGAP_HUASHEN_STATE) > 0 &&
               B.GetAddValue((int)EGOODS_ADDON_PRO.EGAP_HUASHEN_STATE) > 0)
           {
               if (gdA.EquipPos == EQUIP_POS.EPOS_WEAPON)
                   return -1;
               if (gdB.EquipPos == EQUIP_POS.EPOS_WEAPON)
                   return 1;
               if (gdA.EquipPos < gdB.EquipPos)
               {
                   return -1;
               }
               else if (gdA.EquipPos > gdB.EquipPos)
               {
                   return 1;
               }
               else
               {
                   return 1;
               }
           }



           if (SortFont(A) && !SortFont(B))
           {
               return -1;
           }


           if (!SortFont(A) && SortFont(B))
           {
                      return 1;
           }

          

           if (gdA.EquipPos == EQUIP_POS.EPOS_WEAPON)
               return -1;
           if (gdB.EquipPos == EQUIP_POS.EPOS_WEAPON)
               return 1;
           if (gdA.EquipPos < gdB.EquipPos)
           {
               return -1;
           }
           else if (gdA.EquipPos > gdB.EquipPos)
           {
               return 1;
           }
           else
           {
               return 1;
           }
       }

       /// <summary>
       /// The HS tab takes every equipped good. The other tabs take only goods whose
       /// EGAP_HUASHEN_STATE is above 0. Insert(0) reverses slot order, and since the HSchaijie
       /// list is never sorted it stays in reverse slot order.
       /// </summary>
       void SetEquipGood()
       {
           equipList.Clear();
           if (curtype == HsType.HS)
           {
               for (EQUIP_POS ep = EQUIP_POS.EPOS_WEAPON; ep < EQUIP_POS.EPOS_MAX; ep++)
               {
                   Goods good = PlayerManager.Instance.MainPlayer.GetEquipment(ep);
                  
                   if (good != null)
                   {
                       equipList.Insert(0, good);
                   }
               }
               if (equipList.Count > 1)
               {
                   equipList.Sort(SortEquip);
               }
           }
           else
           {
               for (EQUIP_POS ep = EQUIP_POS.EPOS_WEAPON; ep < EQUIP_POS.EPOS_MAX; ep++)
               {
                   Goods good = PlayerManager.Instance.MainPlayer.GetEquipment(ep);
                   if (good != null && good.GetAddValue((int)EGOODS_ADDON_PRO.EGAP_HUASHEN_STATE) > 0)
                       equipList.Insert(0, good);
               }
               if (equipList.Count > 1 && curtype == HsType.Skill)
                   equipList.Sort(SortSkill);
           }
       }
       /// <summary>
       /// Checks the action for the active tab and sends it through _SendMsgUp. curtype holds a
       /// single value, so at most one of the three blocks runs. A failed material or gold check
       /// shows a system tip and sends nothing.
       /// </summary>
       void MakeHS()
       {
           if (CurHSGood == null)
               return;
           if (curtype == HsType.HS)
           {
               // The HS action applies only to goods still in state 0.
               if (CurHSGood.GetAddValue((int)EGOODS_ADDON_PRO.EGAP_HUASHEN_STATE) > 0)
                   return;
               HuaShenPosInfo HSPInfo = DataManager.Instance.GetHuaShenPosInfo(CurHSGood.GetStepLV(),CurHSGood.GetEquipType(),CurHSGood.GetStarLv());
               // Each material must reach goodsNeedNum (at or above). The first shortfall shows
               // the tip and stops.
               for (int i = 0; i < HSPInfo.materInfo.Count; i++)
               {
                   uint goodsCount = PlayerManager.Instance.MainPlayer.GetSameGoodsNum(HSPInfo.materInfo[i].goodsIndex);
                   if (goodsCount < HSPInfo.materInfo[i].goodsNeedNum)
                   {
                       UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(5500215));
                       return;
                   }

               }

               _SendMsgUp();

           }
           if (curtype == HsType.Skill)
           {
               // A good that already has a skill cannot learn another, so the method returns with
               // no tip.
               if (CurHSGood.GetAddValue((int)EGOODS_ADDON_PRO.EGAP_HUASHEN_SKILLID) > 0)
                   return;
               HSSkillInfo skillInfo = DataManager.Instance.GetHSSkillByID(CurSkillID);
               if (skillInfo == null)
               {
                   UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(5500387));
                   return;
               }
               // Unlike the red-tip checks, the required count here uses the chosen skill's own
               // SkillLevel.
               HuaShenStepInfo hssInfo = DataManager.Instance.GetHSSkillStepByStepLv(CurHSGood.GetStepLV(), skillInfo.SkillLevel);
               uint goodsCount = PlayerManager.Instance.MainPlayer.GetSameGoodsNum(skillInfo.HSSkilleff.HSSkillIndex);
               if (goodsCount < hssInfo.HSSkillCount)
               {
                   UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(5500215));
                   return;
               }
               _SendMsgUp();

           }
           if (curtype == HsType.HSchaijie)
           {
               // HSchaijie applies only when EGAP_HUASHEN_STATE is exactly 1. Gold equal to
               // SpendMoney is enough.
               if (CurHSGood.GetAddValue((int)EGOODS_ADDON_PRO.EGAP_HUASHEN_STATE) != 1)
                   return;
               HuaShenPosInfo HSPInfo = DataManager.Instance.GetHuaShenPosInfo(CurHSGood.GetStepLV(),CurHSGood.GetEquipType(),CurHSGood.GetStarLv());
               if (GameCurrency.GetCurrency(EMoneyList.EML_GOLD) < HSPInfo.SpendMoney)
               {
                   UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(5500386));
                   return;
               }
               _SendMsgUp();

           }

          

       }
       /// <summary>
       /// Builds the message for the active tab, with the good ID cast to int, and sends it
       /// serialized over the game connection. This method changes no local state, so the panel
       /// redraws only when a refresh flag or a tab change asks for it.
       /// </summary>
       void _SendMsgUp()
       {
           if (curtype == HsType.HS)
           {
               MSGC2S_HUASHEN_EQUIP msgup = new MSGC2S_HUASHEN_EQUIP();
               msgup.nGoodsID = (int)CurHSGood.ID;
               UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msgup));
           }
           if (curtype == HsType.Skill)
           {
               MSGC2S_HUASHEN_SKILL msgup = new MSGC2S_HUASHEN_SKILL();
               msgup.nSkillID = CurSkillID;
               msgup.nGoodsID = (int)CurHSGood.ID;
               UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msgup));
           }
           if (curtype == HsType.HSchaijie)
           {
               MSGC2S_HUASHEN_DISMANTLE msgup = new MSGC2S_HUASHEN_DISMANTLE();
               msgup.nGoodsID = (int)CurHSGood.ID;
               UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msgup));
           }

           
       }

       /// <summary>
       /// Lays out the active tab: the tab marker's x, the item slot's position, the button text,
       /// the background width (460 for HS and Skill, 760 for HSchaijie) and the cost slots. Each
       /// tab blanks its slots when CurHSGood or CurHSPosInfo is null.
       /// </summary>
       void SetShowData(HsType type)
       {

           if (type == HsType.Null)
               return;
           if (type == HsType.HS)
           {
               objcheck.transform.localPosition = new Vector3(0, 1, 0);
               curGood.transform.localPosition = new Vector3(-230,90,0);
               lab_btnMake.text = lab_btnMakeEnd.text = DataManager.Instance.GetString(5500351);
               curskillIcon.transform.parent.gameObject.SetActive(false);
               lab_cost.SetActive(false);
               labExplain.text = UnitySingleton<DataManager>.Instance.GetString(5500368);
               bg.width = 460;
               proinfo.gameObject.SetActive(true);
               table.gameObject.SetActive(true);
               skillpro.gameObject.SetActive(false);
               // The HS tab has three states. With no selection the slots are empty. In state 0
               // the materials and the button are shown. Otherwise the good is shown without costs
               // or a button.
               if (CurHSGood == null || CurHSPosInfo == null)
               {
                   btnMake.SetActive(false);
                   curLabName.text = string.Empty;
                   curGood.ShowEmpty(null);
                   for (int i = 0; i < 3; i++)
                   {
                       // Slot x is -350 + 120 * i, giving -350, -230 and -110.
                       itemCost[i].transform.localPosition = new Vector3(-350 + 120 * i, -155, 0);
                       itemCost[i].ShowEmpty(null);
                   }
               }
               else if (CurHSGood.GetAddValue((int)EGOODS_ADDON_PRO.EGAP_HUASHEN_STATE) == 0)
               {
                   btnMake.SetActive(true);
                   curLabName.text = GoodsManager.Instance.GetGoodsName((uint)CurHSGood.GoodIndex);
                   curGood.SetData(CurHSGood, 0, false);
                   HuaShenPosInfo HSPInfo = DataManager.Instance.GetHuaShenPosInfo(CurHSGood.GetStepLV(),
                                                                                    CurHSGood.GetEquipType(),
                                                                                    CurHSGood.GetStarLv());
                   for (int i = 0; i < 3; i++)
                   {
                       itemCost[i].transform.localPosition = new Vector3(-350 + 120 * i, -155, 0);
                       // Only the first three materials get a slot. Fewer materials leave the
                       // remaining slots empty.
                       if (i < CurHSPosInfo.materInfo.Count)
                       {
                           GoodsData cost = GoodsManager.Instance.GetGoods(CurHSPosInfo.materInfo[i].goodsIndex);
                           itemCost[i].SetData(cost, 0, false);
                           uint goodsCount = PlayerManager.Instance.MainPlayer.GetSameGoodsNum(
                               HSPInfo.materInfo[i].goodsIndex);
                           // Shows the needed count against the owned count.
                           itemCost[i].SetNumShow((int)HSPInfo.materInfo[i].goodsNeedNum, (int)goodsCount);
                       }
                       else
                       {
                           itemCost[i].ShowEmpty(null);
                       }
                   }


               }
               else
               {
                   btnMake.SetActive(false);
                   curLabName.text = GoodsManager.Instance.GetGoodsName((uint)CurHSGood.GoodIndex);
                   curGood.SetData(CurHSGood, 0, false);
                   for (int i = 0; i < 3; i++)
                   {
                       itemCost[i].transform.localPosition = new Vector3(-350 + 120 * i, -155, 0);
                       itemCost[i].ShowEmpty(null);
                   }
               }

               // The Skill tab hides slot 1, so the HS tab turns it back on.
               itemCost[1].gameObject.SetActive(true);
               SetCenterList();
               // Sets the title label above the effect area. Its lookup runs on every redraw of
               // this tab.
               proinfo.transform.FindChild("HSAffectTatle").GetComponent<UILabel>().text = DataManager.Instance.GetString(5500362);

           }

           if (type == HsType.Skill)
           {
               objcheck.transform.localPosition = new Vector3(160, 1, 0);
               curGood.transform.localPosition = new Vector3(-230,90,0);
               lab_btnMake.text = lab_btnMakeEnd.text = DataManager.Instance.GetString(5500352);
               curskillIcon.transform.parent.gameObject.SetActive(true);
               lab_cost.SetActive(false);
               labExplain.text = UnitySingleton<DataManager>.Instance.GetString(5500369);
               bg.width = 460;
               // In the Skill tab with no selection, SetCenterSkill(0) still shows a CheckID
               // preview if one is set.
               if (CurHSGood == null || CurHSPosInfo == null)
               {
                   curGood.ShowEmpty(null);
                   curLabName.text = string.Empty;
                   btnMake.SetActive(false);
                   SetCenterSkill(0);
                   for (int i = 0; i < 3; i++)
                   {
                       itemCost[i].transform.localPosition = new Vector3(-350 + 120 * i, -155, 0);
                       itemCost[i].ShowEmpty(null);
                   }
                      
               } else{
                   curGood.SetData(CurHSGood, 0, false);
                    curLabName.text = GoodsManager.Instance.GetGoodsName((uint) CurHSGood.GoodIndex);
                    int skillID = CurHSGood.GetAddValue((int) EGOODS_ADDON_PRO.EGAP_HUASHEN_SKILLID);
                    SetCenterSkill(skillID);
                    // A good with a learned skill shows it without a button or costs.
                    if (skillID > 0)
                    {
                        btnMake.SetActive(false);
                        for (int i = 0; i < 3; i++)
                        {
                            itemCost[i].transform.localPosition = new Vector3(-350 + 120*i, -155, 0);
                            itemCost[i].ShowEmpty(null);
                        }
                    }
                    else
                    {
                        btnMake.SetActive(true);
                        // With a popup pick, slot 0 shows that skill's item, needing HSSkillCount
                        // from the step entry at the skill's level, against the owned count.
                        if (CheckID > 0)
                        {
                            HSSkillInfo skillInfo = DataManager.Instance.GetHSSkillByID(CurSkillID);
                            GoodsData goodsInfo =
                                GoodsManager.Instance.GetGoods(skillInfo.HSSkilleff.HSSkillIndex);

                            for (int i = 0; i < 3; i++)
                            {
                                itemCost[i].transform.localPosition = new Vector3(-350 + 120 * i, -155, 0);
                                itemCost[i].ShowEmpty(null);
                            }
                           
                            HuaShenStepInfo hssInfo = DataManager.Instance.GetHSSkillStepByStepLv(CurHSGood.GetStepLV(), skillInfo.SkillLevel);
                            uint count = PlayerManager.Instance.MainPlayer.GetSameGoodsNum(skillInfo.HSSkilleff.HSSkillIndex);
                            itemCost[0].SetData(goodsInfo, 0, false);
                            itemCost[0].SetNumShow(hssInfo.HSSkillCount, (int)count);
                        }
                        else
                        {
                            for (int i = 0; i < 3; i++)
                            {
                                itemCost[i].transform.localPosition = new Vector3(-350 + 120 * i, -155, 0);
                                itemCost[i].ShowEmpty(null);
                            }
                        }
                    }
               }

               // Hides the suit and effect table, so only the single-skill block shows in the
               // middle column.
               itemCost[1].gameObject.SetActive(false);
               proinfo.gameObject.SetActive(true);
               table.gameObject.SetActive(false);
               proinfo.transform.FindChild("HSAffectTatle").GetComponent<UILabel>().text = DataManager.Instance.GetString(5500363);
           }

           // The HSchaijie tab hides the effect area and uses wider cost spacing. For example,
           // -250 + 200 * i gives -250, -50 and 150.
           if (type == HsType.HSchaijie)
           {
               objcheck.transform.localPosition = new Vector3(320, 1, 0);
               curGood.transform.localPosition = new Vector3(-45,90,0);
               lab_btnMake.text = lab_btnMakeEnd.text = DataManager.Instance.GetString(5500353);
               curskillIcon.transform.parent.gameObject.SetActive(false);
               labExplain.text = UnitySingleton<DataManager>.Instance.GetString(5500370);
               bg.width = 760;
               proinfo.gameObject.SetActive(false);
               table.gameObject.SetActive(false);
               if (CurHSGood == null || CurHSPosInfo == null)
               {
                   lab_cost.SetActive(false);
                   curLabName.text = string.Empty;
                   curGood.ShowEmpty(null);
                   btnMake.SetActive(false);
                   for (int i = 0; i < 3; i++)
                   {
                       itemCost[i].transform.localPosition = new Vector3(-250 + 200 * i, -155, 0);
                       itemCost[i].ShowEmpty(null);
                   }
               }
               else
               {
                   curLabName.text = GoodsManager.Instance.GetGoodsName((uint)CurHSGood.GoodIndex);
                   curGood.SetData(CurHSGood, 0, false);
                   HuaShenPosInfo HSPInfo = DataManager.Instance.GetHuaShenPosInfo(CurHSGood.GetStepLV(),
                                                                                    CurHSGood.GetEquipType(),
                                                                                    CurHSGood.GetStarLv());
                   lab_cost.SetActive(true);
                   lab_costText.text = DataManager.Instance.GetString(5500361);
                   // Places the gold icon 50 units before the end of the printed label text, so it
                   // moves with the text's length.
                   CostIcon.transform.localPosition = new Vector3(lab_costText.transform.localPosition.x +
                                                                  lab_costText.printedSize.x - 50, 1, 0);
                   lab_Cost.text = HSPInfo.SpendMoney.ToString();
                   // Shown in red when gold is at or below SpendMoney.
                   lab_Cost.color = (GameCurrency.GetCurrency(EMoneyList.EML_GOLD) <= HSPInfo.SpendMoney) ? Color.red : Color.white;
                   // The button is shown only for goods in state exactly 1, matching the check in
                   // MakeHS.
                   if (CurHSGood.GetAddValue((int) EGOODS_ADDON_PRO.EGAP_HUASHEN_STATE) == 1)
                   {
                       btnMake.SetActive(true);
                   }
                   else
                   {
                       btnMake.SetActive(false);
                   }
                   for (int i = 0; i < 3; i++)
                   {
                       itemCost[i].transform.localPosition = new Vector3(-250 + 200 * i, -155, 0);
                       if (i < CurHSPosInfo.materInfo.Count)
                       {
                           GoodsData cost = GoodsManager.Instance.GetGoods(CurHSPosInfo.materInfo[i].goodsIndex);

                           itemCost[i].SetData(cost, 0, false);
                           // Shows only the amount per material. No owned count is compared here.
                           itemCost[i].SetNumShow((int)HSPInfo.materInfo[i].goodsNeedNum, false);
                       }
                       else
                       {
                           itemCost[i].ShowEmpty(null);
                       }
                   }
                   int skillID = CurHSGood.GetAddValue((int)EGOODS_ADDON_PRO.EGAP_HUASHEN_SKILLID);
                   // With a learned skill, slot 2 is overwritten with that skill's item and count,
                   // replacing any third material.
                   if (skillID > 0)
                   {
                       HSSkillInfo skillInfo = DataManager.Instance.GetHSSkillByID(skillID);
                       HuaShenStepInfo hssInfo = DataManager.Instance.GetHSSkillStepByStepLv(CurHSGood.GetStepLV(), skillInfo.SkillLevel);
                       GoodsData goodsInfo = GoodsManager.Instance.GetGoods(skillInfo.HSSkilleff.HSSkillIndex);
                       itemCost[2].SetData(goodsInfo, 0, false);
                       itemCost[2].SetNumShow(hssInfo.HSSkillCount, false);
                   }

               }

               itemCost[1].gameObject.SetActive(true);
           }
       }

       /// <summary>
       /// Restores the suit rows to their prefab positions. It then takes the first suit type from
       /// 1 to 4 that has table info and at least one worn piece, and fills up to three rows from
       /// it. The label stays gray unless the good's state is nonzero and some row reports
       /// SuitComple. With no match, the rows and label are hidden.
       /// </summary>
       void SetSuitData()
       {
           GoodsData data = GoodsManager.Instance.GetGoods(CurHSGood.OrgName);
           bool isHs = CurHSGood.GetAddValue((int) EGOODS_ADDON_PRO.EGAP_HUASHEN_STATE) > 0;
            for(int i=0;i<3;i++)
            {
               itemSuits[i].transform.localPosition = SuitsPro[i];
            }
           for (int i = 1; i < 5; i++)
           {
               int suitID = data.GetSuitIDBySuitType(i);
               SuitInfo suitInfo = DataManager.Instance.GetSuitInfoByID(suitID);
               if (suitInfo == null)
               {
                   continue;
               }
               int count = PlayerManager.Instance.MainPlayer.GetSameSuitCount(suitID);
               if (count > 0)
               {
                   for (int j = 0; j < 3; j++)
                   {
                       if(j<suitInfo.scil.Count)
                       {
                        itemSuits[j].gameObject.SetActive(true);
                        itemSuits[j].SetData(suitInfo.scil[j], count, suitInfo.HuashenValue, isHs);
                       }
                       else
                       {
                           itemSuits[j].Hide();
                       }
                   }
                   LabSuitpro.gameObject.SetActive(true);
                   LabSuitpro.color = Color.gray;
                   // Stacks row 2 under row 1, then row 3 under row 2, spaced by each row's
                   // WriteCount.
                   SetSuitTrans(itemSuits[0].WriteCount, itemSuits[0].transform, itemSuits[1].transform);
                   SetSuitTrans(itemSuits[1].WriteCount, itemSuits[1].transform, itemSuits[2].transform);
                   

                   // For a good still in state 0, the label stays gray and the completion scan is
                   // skipped.
                   if (CurHSGood.GetAddValue((int) EGOODS_ADDON_PRO.EGAP_HUASHEN_STATE) == 0)
                       return;
                   for (int k = 0; k < 3; k++)
                   {
                       if (itemSuits[k].SuitComple)
                       {
                           LabSuitpro.color = Color.white;
                           return;

                       }
                   }
                   return;
               }
           }
           for (int j = 0; j < 3; j++)
           {
               itemSuits[j].Hide();
           }
           LabSuitpro.gameObject.SetActive(false);
       }
       /// <summary>
       /// Places t2 relative to t1. For example, a count of 0 overlaps them, 1 puts t2 60 units
       /// lower, and 2 puts it 95 units lower. Any other count leaves t2 where it was restored.
       /// </summary>
       void SetSuitTrans(int count, Transform t1,Transform t2)
       {
           if(count==0)
           {
               t2.localPosition = t1.localPosition;
           }
           if(count==1)
           {
               t2.localPosition = t1.localPosition - Vector3.up*60;
           }
           if(count==2)
           {
               t2.localPosition = t1.localPosition -Vector3.up*95;
           }
       }
       void SetCenterList()
       {
           // Uses the same eligibility rule as SortEquip (star level above 1, step level above 5).
           // It relies on CurHSGood being set whenever equipList is non-empty, which SetBaseData
           // ensures.
           if (equipList.Count > 0&&CurHSGood.GetStarLv()>1&&CurHSGood.GetStepLV()>5)
           {
               LabNoEffect.gameObject.SetActive(false);
               for (int i = 0; i < 2; i++)
               {
                   hsEffects[i].SetData(CurHSGood, i);
               }
               SetSuitData();
               // Repositions the table after the rows change visibility and height, so the layout
               // follows the visible rows.
               table.GetComponent<UITable>().Reposition();
           }
           else
           {
               table.gameObject.SetActive(false);
               LabNoEffect.gameObject.SetActive(true);
               LabNoEffect.text = String.Empty;
           }
       }

       /// <summary>
       /// Shows the learned skill, or the popup pick in CheckID when nothing is learned yet. For
       /// example, with skillID 0 and CheckID 12, skill 12 is shown in gray. A learned skill is
       /// shown in green.
       /// </summary>
       void SetCenterSkill(int skillID)
       {
           if (skillID == 0&&CheckID!=0)
           {
               skillID = CheckID;
           }
           if (skillID > 0 || CheckID>0)
           {
               skillpro.gameObject.SetActive(true);
               LabNoEffect.gameObject.SetActive(false);
               HSSkillInfo info = DataManager.Instance.GetHSSkillByID(skillID);
               // An unknown skill ID returns here, leaving the previous icon and texts in place.
               if (info == null)
                   return;
               curskillIcon.spriteName = info.IconName;
               centerIcon.spriteName = info.IconName;
               centerLabName.text = info.SkillName + " Lv" + info.SkillLevel;
               // The effect description is a format string from the string table, filled with
               // EffectParam split on ';'.
               centerLabDec.text =
                   string.Format(UnitySingleton<DataManager>.Instance.GetString(info.HSSkilleff.EffectDescID), info.HSSkilleff.EffectParam.Split(';'));
               centerLabName.color = (CurHSGood.GetAddValue((int) EGOODS_ADDON_PRO.EGAP_HUASHEN_SKILLID) <= 0)? Color.gray:Color.green;
               centerLabDec.color = (CurHSGood.GetAddValue((int)EGOODS_ADDON_PRO.EGAP_HUASHEN_SKILLID) <= 0) ? Color.gray : Color.green;
           }
           else
           {
               skillpro.gameObject.SetActive(false);
               // Resets the skill button icon when there is no skill to show.
               curskillIcon.spriteName = "skill_btn01";
               LabNoEffect.gameObject.SetActive(true);
               LabNoEffect.text = DataManager.Instance.GetString(5500365);
           }
       }

       /// <summary>
       /// Fills the pooled rows from equipList and resets the scroll state. With an empty list, a
       /// tab-specific message replaces the rows.
       /// </summary>
       void SetListData()
       {
           if (equipList.Count <= 0)
           {
               LabNoEqupip.gameObject.SetActive(true);
               switch (curtype)
               {
                   case HsType.HS:
                       LabNoEqupip.text = DataManager.Instance.GetString(5500366);
                       break;
                   case HsType.Skill:
                       LabNoEqupip.text = DataManager.Instance.GetString(5500375);
                       break;
                   case HsType.HSchaijie:
                       LabNoEqupip.text = DataManager.Instance.GetString(5500375);
                       break;

               }
               // With an empty list this gives minIndex 1.
               myWrap.minIndex = 1 - equipList.Count;
               for (int i = 0; i < MaxItemNum; i++)
               {
                   items[i].Hide();
               }
               panelView.ResetPosition();
               return;
           }

           LabNoEqupip.gameObject.SetActive(false);
           // The wrap range runs from 1 - count to 0, which matches the negative realIndex mapping
           // in OnInitializeItem.
           myWrap.maxIndex = 0;
           if (equipList.Count > MaxItemNum)
           {
               myWrap.minIndex = 1 - equipList.Count;
               for (int i = 0; i < MaxItemNum; i++)
               {
                   items[i].gameObject.SetActive(true);
                   items[i].SetData(equipList[i]);
                   // Rows are stacked downward by the wrap's itemSize.
                   items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i, 0);
               }
           }
           else
           {
               myWrap.minIndex = 1 - equipList.Count;
               for (int i = 0; i < MaxItemNum; i++)
               {
                   items[i].gameObject.SetActive(true);
                   items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i, 0);
                   // When the list fits, the extra pooled rows are positioned and then hidden.
                   if (i >= equipList.Count)
                   {
                       items[i].Hide();
                       continue;
                   }
                   items[i].SetData(equipList[i]);
               }
           }
           // Puts the panel back at its start position with no clip offset. The SpringPanel is
           // disabled so any running spring movement stops before ResetPosition.
           PanelList.transform.localPosition = new Vector3(490, 187, 0);
           PanelList.clipOffset = Vector2.zero;
           SpringP.enabled = false;
           panelView.ResetPosition();
       }

       /// <summary>
       /// Asks each pooled row to update its own red dot. Rows beyond the list are included.
       /// </summary>
       public void RefreshTip()
       {
           for (int i = 0; i < MaxItemNum; i++)
           {
               items[i].SetRedTip();
           }

       }

       /// <summary>
       /// Shows the help text for the active tab.
       /// </summary>
       public void ShowHelp()
       {
           if (curtype == HsType.HS)
           {
               UIManager.Instance.ShowHelp(5500379, CommonItemIndex.CommonItemIndex_BTN_Help,
                                           NGUIText.Alignment.Left);
           }
           if (curtype == HsType.Skill)
           {
               UIManager.Instance.ShowHelp(5500380, CommonItemIndex.CommonItemIndex_BTN_Help,
                                           NGUIText.Alignment.Left);
           }
           if (curtype == HsType.HSchaijie)
           {
               UIManager.Instance.ShowHelp(5500381, CommonItemIndex.CommonItemIndex_BTN_Help,
                                           NGUIText.Alignment.Left);
           }

       }

       /// <summary>
       /// Plays the success particle unless it is still in its 0.4-second cooldown.
       /// </summary>
       public void ShowResult()
       {

           if (canPlayEffect)
           {
               if (HSOKEffect!= null)
               {
                   HSOKEffect.Play();
                   canPlayEffect = false;
               }
           }
       }



      /// <summary>
      /// Counts down the particle cooldown, then handles the static request flags in order. The
      /// order is: sync the list selection, rebuild the data, apply a popup pick, recompute the red
      /// dots.
      /// </summary>
      void FixedUpdate()
      {
          if (!canPlayEffect)
          {
              EffectTime -= Time.fixedDeltaTime;
              if (EffectTime <= 0.0001f)
              {
                  canPlayEffect = true;
                  EffectTime = 0.4f;
              }
          }


          if (RefreshRightList > 0)
          {
              RefreshRightList = 0;
              // Returning here skips the later flag checks for this step. RefreshRightList is
              // already cleared, so those flags are handled on the next step.
              if (CurHSGood == null)
                  return;
              for(int i = 0; i < MaxItemNum; i++)
              {
                  items[i].SetCheck(CurHSGood.ID);
              }
              // Resets the chosen skill to the good's learned skill, or 0 if it has none. Any
              // earlier popup pick is dropped with CheckID.
              CurSkillID = CurHSGood.GetAddValue((int) EGOODS_ADDON_PRO.EGAP_HUASHEN_SKILLID);
              CheckID = 0;
              HideCheckPor();
              SetShowData(curtype);
             

          }
          if (RefreashData)
          {
              // Clears the popup pick before rebuilding, because the current good may change.
              CheckID = 0;
              RefreashData = false;
              SetBaseData();
              SetShowData(curtype);
          }
          if (isCloseCheckPro > 0)
          {
              HideCheckPor();
                           // The picked ID becomes both the skill MakeHS would learn and the
                           // preview shown by SetCenterSkill.
                           CurSkillID = isCloseCheckPro;
                           CheckID = isCloseCheckPro;
              SetShowData(curtype);
              isCloseCheckPro = 0;
          }
          if (refreshRedTip)
          {
              // Recomputes the static flags, then pushes them to both tab dots and to every list
              // row.
              CheckRedTip();
              RedHS.gameObject.SetActive(HSRedTip);
              RedJiNengXQ.gameObject.SetActive(SkillRedTip);
              RefreshTip();
              refreshRedTip = false;
          }

      }
}
