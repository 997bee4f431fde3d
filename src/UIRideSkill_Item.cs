/*
 * Shows one mount skill slot: SetData looks the skill up by ID, fills its name, requirement text
 * and icon, and sets the lock state by comparing the player's mount rank with the skill's required
 * rank. Init caches the child widgets once, so SetData must run before SetIcon, SetCheck or
 * SetRedTip, which read rideSkill and those widgets. The islock value set here also decides
 * whether SetRedTip may show the upgrade dot.
 */
using UnityEngine;

/// <summary>
/// 坐骑技能item
/// </summary>
public class UIRideSkill_Item : MonoBehaviour
{
    /// <summary>
    /// Guards Init so the child lookups run only once per instance.
    /// </summary>
    bool isInit = false;
    public uint skillID;
    UISprite sprite;
    UILabel labname;
    UILabel labneed;
    GameObject sprlock;
    public bool islock = true;//技能是否解锁（等级限制）
    RideSkill rideSkill;
    GameObject objCheck;    //标志
    public GameObject objRedIcon;   //升级小红点

    #region 初始化
    void Init()
    {
        if (isInit) return;
        isInit = true;

        sprite = this.transform.FindChild("sprIcon").GetComponent<UISprite>();
        labname = this.transform.FindChild("LabEName").GetComponent<UILabel>();
        labneed = this.transform.FindChild("LabSName").GetComponent<UILabel>();
        sprlock = this.transform.FindChild("sprLock").gameObject;
        objCheck = this.transform.FindChild("Check").gameObject;
        objRedIcon = this.transform.FindChild("spr_Red").gameObject;
    }
    #endregion

    public void SetData(uint id)
    {
        Init();
        // Reset before the lookup: if the skill is not found, the item stays locked with no dot,
        // while the other fields keep the previous call's values.
        objRedIcon.SetActive(false);
        sprlock.SetActive(true);
        rideSkill = UnitySingleton<DataManager>.Instance.GetRideSkillByID(id);
        if (rideSkill == null)
            return;
        skillID = rideSkill.skillID;
        labname.text = UnitySingleton<DataManager>.Instance.GetString(rideSkill.skillNameId);
        SetNeed();
        sprite.spriteName = rideSkill.skillspr;

        // Compares the player's mount rank with the skill's required rank to decide the lock.
        int mNum = PlayerManager.Instance.MainPlayer.GetMyRideRank();
        if (mNum < rideSkill.rankneed)
        {
            sprite.color = Color.gray;
            sprlock.SetActive(true);
            islock = true;
        }
        else
        {
            islock = false;
            sprlock.SetActive(false);
            uint level = PlayerManager.Instance.MainPlayer.GetMyRideSkillLevelByID(rideSkill.skillID);
            // An unlocked skill at level 0 stays gray; only a learned skill turns white.
            sprite.color = level <= 0 ? Color.gray : Color.white;
        }
        SetCheck();
        SetRedTip();
    }

    //设置需求
    void SetNeed()
    {
        uint myLevel = PlayerManager.Instance.MainPlayer.myRideLevel;
        RideLevelInfo ride = DataManager.Instance.GetRideLevelInfo(myLevel);
        string mstr = string.Format(UnitySingleton<DataManager>.Instance.GetString(101422), rideSkill.rankneed) + ":" + UnitySingleton<DataManager>.Instance.GetNameByRank(rideSkill.rankneed);
        // With no level info for the current mount level, the requirement is shown in red as
        // unmet.
        if (ride == null)
        {
            labneed.text = "[ff0000]" + mstr + "\n" + UnitySingleton<DataManager>.Instance.GetString(5500216) + "[-]";
            return;
        }
        if (rideSkill.rankneed > ride.Rank)
           labneed.text = "[ff0000]" + mstr + "\n" + UnitySingleton<DataManager>.Instance.GetString(5500216) + "[-]";
        else
            labneed.text = mstr;
    }

    //获得材料
    public void SetIcon(uint id)
    {
        // Only the item whose skill matches id changes, and it unlocks without a rank check.
        if (rideSkill.skillID == id)
        {
            islock = false;
            sprlock.SetActive(false);
            uint level = PlayerManager.Instance.MainPlayer.GetMyRideSkillLevelByID(rideSkill.skillID);
            sprite.color = level <= 0 ? Color.gray : Color.white;
            SetCheck();
        }
    }

    //隐藏
    public void ShowEmpty()
    {
        this.gameObject.SetActive(false);
    }

    //标记选中
    public void SetCheck()
    {
        // Marks this item when its skill is the one currently selected in the skill list.
        objCheck.SetActive(rideSkill.skillID == UIRideSkill.rideSkillNow.skillID);
    }

    //小红点
    public void SetRedTip()
    {
        uint level = PlayerManager.Instance.MainPlayer.GetMyRideSkillLevelByID(rideSkill.skillID);
        RideSkillInfo ff = rideSkill.GetRideSkillInfoByLevel(level);
        // If there is no entry for the current level, the level 1 cost is used instead.
        if (ff == null)
        {
            RideSkillInfo kk = rideSkill.GetRideSkillInfoByLevel(1);
            uint haveNum = PlayerManager.Instance.MainPlayer.GetSameGoodsNum(kk.needGoodIndex);
            // The check is strictly greater: with a need of 5, holding 5 hides the dot and holding
            // 6 shows it.
            objRedIcon.SetActive(!islock && (haveNum > kk.needGoodcount));
            return;
        }
        uint need = PlayerManager.Instance.MainPlayer.GetSameGoodsNum(ff.needGoodIndex);
        // The dot is also hidden once the skill reaches its max level.
        objRedIcon.SetActive(level < rideSkill.MaxLevel && !islock && (need > ff.needGoodcount));
    }
}
