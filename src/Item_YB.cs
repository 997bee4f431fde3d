/*
 * Displays one hero (a HeroInfo) as a cell in the YB list: its name, type sprite, quality frame,
 * an icon loaded in the background, a lock overlay and, while still locked, how many of its first
 * unlock material the player owns against how many are needed. SetData is the entry point: it
 * caches the child widgets through Init, reads the player's level for this hero into curheroLv,
 * and ends with CheckRedTip, which reads that cached level. The red dot and the selection mark
 * depend on the static fields UIYBSystem.curYBtype and UIYBSystem.curHero. A click writes the
 * selection back into UIYBSystem's static fields, which that window picks up in its FixedUpdate.
 */
using UnityEngine;



/// <summary>
/// UIYBSystem uses NULL to mean that no sub-panel is showing; the named modes are numbered 0 to 3
/// in declaration order.
/// </summary>
public enum UIYB_Type

{

	YBCamp = 0,				//妖灵营地

	YBExercise,				//灵位磨练

	YBShengDian,				//灵位圣殿圣殿

	YBAchievement,

	NULL

}

public class Item_YB : MonoBehaviour

{

	bool bInit = false;



	GameObject check;



	GameObject islock;//未出现

	UISprite quality;

	UITexture texture;

	UILabel LabName;

	UILabel LabCount;

	/// <summary>
	/// Is null until SetData receives a hero, so SetCheck and CheckRedTip return early until then.
	/// </summary>
	HeroInfo curHero;

	UISprite sprType;

	/// <summary>
	/// A level of 0 means the hero is not unlocked yet; any positive level means it is unlocked.
	/// </summary>
	int curheroLv;

	GameObject RedTip;



	/// <summary>
	/// Runs its lookups once per component. Every child path must exist, because a missing child
	/// makes FindChild return null and the following .gameObject or GetComponent call throws.
	/// </summary>
	void Init()

	{

		if (bInit)

			return;



		bInit = true;



		check = transform.FindChild("ObjCheck").gameObject;



		islock = transform.FindChild("Active").gameObject;



		quality = transform.FindChild("sprPingZhi").GetComponent<UISprite>();



		texture = transform.FindChild("texture").GetComponent<UITexture>();



		LabName = transform.FindChild("lab_Name").GetComponent<UILabel>();



		LabCount = transform.FindChild("lab_count").GetComponent<UILabel>();



		sprType = transform.FindChild("BtnYB/YBType").GetComponent<UISprite>();



		RedTip = transform.FindChild("Icon_red").gameObject;

	}

	public void SetData(HeroInfo hero)

	{

		// Init runs before the null check, so the widgets are cached even if a null hero is
		// passed.
		Init();

		if(hero==null)

			return;



		curHero = hero;



		SetCheck();

		LabName.text =  UnitySingleton<DataManager>.Instance.GetString(curHero.nameIndex);//显示名称



		curheroLv = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerYBLevelByHeroID(curHero.heroID);

		Helper.SetYBType(sprType, hero.type);//显示属性

		// The sprite helper receives the quality shifted up by two, so a hero quality of 1 is
		// passed as 3.
		Helper.SetGoodQualityName(quality, hero.quality+2);//显示颜色
		

		// Stored before the load starts so that LoadedHander can reject a texture requested for a
		// hero this cell no longer shows.
		HeroIconName = hero.heroTexture;

		// The coroutine runs on the App singleton rather than on this cell, so it keeps running if
		// the cell is deactivated. That is why the callback checks whether this component still
		// exists.
		UnitySingleton<App>.Instance.StartCoroutine(AssetBundleManager.loader.LoadTexture(HeroIconName, LoadedHander));//图片设置



		if (curheroLv > 0)//开启该灵位

		{			

			islock.SetActive(false);

			LabCount.text = string.Empty;

			LabCount.gameObject.SetActive(false);

		}

		else//未解锁

		{

			islock.SetActive(true);//未解锁

			//显示第一等级所需材料信息

			HeroLevelInfo leveinfo = curHero.GetHeroLevelInfoByLv(0);

			GoodsData goodlevel = UnitySingleton<GoodsManager>.Instance.GetGoods(leveinfo.heroLevelStuffs[0].StuffIndex);



			// If the material grants nothing, no count can be computed. Returning here skips
			// CheckRedTip, so RedTip keeps whatever state it had before.
			if (goodlevel.addInfo.Count <= 0)

			{

				LabCount.text = string.Empty;

				LabCount.gameObject.SetActive(false);

				return;

			}



			if (goodlevel.addInfo[0].Type == (int)AddTypeEnum.AddTypeHeroExp)//经验药水

			{

				// Integer division gives the number of items needed to fill the level-0
				// experience: maxExp 100 and a value of 20 per item give 5, shown as "owned/5".
				// 110 and 20 also give 5 because the remainder is dropped.
				int maxValue = leveinfo.maxExp / goodlevel.addInfo[0].Value;

				LabCount.text = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(leveinfo.heroLevelStuffs[0].StuffIndex) + "/" + maxValue;

				LabCount.gameObject.SetActive(true);

			}

		}



		CheckRedTip();

	}

	string HeroIconName = string.Empty;

	private void LoadedHander( AssetBundleLoadAssetOperation request )

	{

		// Unity's overloaded != treats a destroyed component as null, so a load that finishes
		// after the cell is gone is ignored.
		if( this != null&&request != null )

		{

			Texture texture_ = request.GetAsset<UnityEngine.Texture>() as Texture ;

			// A reused item may receive an older request's texture after SetData has changed
			// HeroIconName. Only a matching name is shown; any other stays with its bundle,
			// which other items and later loads share.
			if(texture_!=null&&texture_.name == HeroIconName)

			{

				texture.mainTexture = texture_;//图片设置



				texture.enabled = true;

			}

		}

	}



	/// <summary>
	/// Clears the dot first, then sets it again only when the current tab's rule holds for this
	/// hero. Any other tab leaves it hidden.
	/// </summary>
	public void CheckRedTip()

	{

		RedTip.SetActive(false);



		//1.妖灵营地显示条件:当前灵位未解锁，且拥有当前灵位突破所需材料

		//2.灵位磨练显示条件：当前灵位解锁，且拥有当前等级培养需要的三种材料中任何一种

		//3.灵位圣殿显示条件：当前灵位解锁，拥有当前灵位圣殿所需三本秘籍的任何一种，且当前灵位等级符合提升条件



		if(curHero == null)

			return;



		int heroMaxLevel = curHero.heroLevelInfos.Count-1;

		HeroLevelInfo curLevelinfo = curHero.GetHeroLevelInfoByLv(curheroLv);



		switch (UIYBSystem.curYBtype)

		{

			case UIYB_Type.YBCamp://妖灵营地显示条件，未激活英灵使用

				// Camp rule: the hero is still locked and the player owns at least as many of the
				// unlock material as SetData's count needs, for example 5 or more against 5.
				if (curheroLv < 1)

				{

					GoodsData goodlevel = UnitySingleton<GoodsManager>.Instance.GetGoods(curLevelinfo.heroLevelStuffs[0].StuffIndex);

					int maxValue = curLevelinfo.maxExp / goodlevel.addInfo[0].Value;

					int sameNum = (int)UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(curLevelinfo.heroLevelStuffs[0].StuffIndex);

					RedTip.SetActive(sameNum >= maxValue);				

				}

				break;

			case UIYB_Type.YBExercise://灵位磨练显示条件：当前灵位解锁，且拥有当前等级培养需要的三种材料中任何一种

				// Exercise rule: the hero is unlocked and below its last level (the list's last
				// index). Owning any amount of any current-level material is enough.
				if (curheroLv < curHero.heroLevelInfos.Count - 1 && curheroLv >0)

				{

					for (int i = 0; i < curLevelinfo.heroLevelStuffs.Count; i++)

					{

						int sameNum = (int)UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(curLevelinfo.heroLevelStuffs[i].StuffIndex);

						if (sameNum > 0)

						{

							RedTip.SetActive(true);

							return;

						}

					}

				}

				break;

			case UIYB_Type.YBShengDian://灵位圣殿显示条件：当前灵位解锁，拥有当前灵位圣殿所需三本秘籍的任何一种，

				// Shrine rule: the hero is unlocked, the player-data state for the hero is 0, the
				// player owns its book, and the hero's level reaches the book's needLv.
				if (curheroLv > 0 && UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerYBShengDianState(curHero.heroID) == 0)//激活了当前灵位，且没有圣殿没激活

				{

					BookInfo curBook = UnitySingleton<DataManager>.Instance.GetYBBookByNeedGoodID(curHero.BookIndex);//获取当前可升圣殿等级的书



					if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(curHero.BookIndex) > 0 && UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerYBLevelByHeroID(curHero.heroID) >= curBook.needLv)

					{

						RedTip.SetActive(true);

					}

				}

				break;

		}

	}



	public void Hide()

	{

		this.gameObject.SetActive(false);

	}



	public void SetCheck()

	{

		if(curHero == null)
			return;
		// Shows the check mark only on the cell whose hero ID matches the hero currently selected
		// in UIYBSystem.
		check.gameObject.SetActive(UIYBSystem.curHero.heroID == curHero.heroID);

	}



	/// <summary>
	/// NGUI sends this message when the cell is clicked.
	/// </summary>
	void OnClick()

	{

		UIYBSystem.curHero = curHero;

		// Any positive ID makes UIYBSystem.FixedUpdate refresh the check marks on every row, then
		// reset the field to 0.
		UIYBSystem.SetYBcheck = curHero.heroID;



		// In the Camp tab a click opens the UIYBShow window for this hero and registers UIYBSystem
		// as the window to reopen afterwards.
		if (UIYBSystem.curYBtype == UIYB_Type.YBCamp)

		{

			UIYBShow.curHeroID = curHero.heroID;



			UIManager.SetUIReOpenData(UI_ID_NAME.UIYBSystem, UI_ID_NAME.UIYBShow, null);

			UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIYBShow);

		}

		else if (UIYBSystem.curYBtype == UIYB_Type.YBExercise || UIYBSystem.curYBtype == UIYB_Type.YBShengDian)//灵位磨练或者聚妖灵符

		{

			// UIYBSystem.FixedUpdate reloads the right-hand panel from this ID. The Achievement
			// tab and NULL do nothing beyond the selection.
			UIYBSystem.SetCheckData = curHero.heroID;

		}

	}

}
