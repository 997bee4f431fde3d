/*
 * Runs a HUD overlay window with several parts: timed effects loaded from asset bundles, a timed
 * scaling tip label, find-way and auto-fight panels, a red-packet button, and a move button that
 * transfers toward OrgName. Effects load through a coroutine, and bLoading blocks new loads until
 * the SetQuestEffect callback runs. FixedUpdate counts down the effect and label timers, replays a
 * deferred level-up effect, runs the move cooldown and handles the static NGG click flag. Most
 * public methods call Show, which calls the one-time Init.
 */
using UnityEngine;

public class UIEffect : UIWindow
{
	private bool bInit;
	private UILabel label;
	private GameObject objEffect;
	private GameObject objFindWay;
	private GameObject objAutoFight;
	private UILabel labAutoFightExp;
	private Transform eParent;
	private HUDText sysBase;
	private UISprite spr;
	private GameObject move_Btn;
	private UILabel lab_Num;
	private GameObject vipIcon;
	private int eID;
	private Vector3 sPos;
	private float delayTime_effect;
	private float delayTime_lab;
	private bool bLoading;

	public static string OrgName = string.Empty;
	/// <summary>
	/// Set by the static OnClickNGG without needing an instance, and consumed by the next
	/// FixedUpdate of the window.
	/// </summary>
	private static bool _update_NGG = false;

	private bool bShowLvUp;
	private bool bShowEffect;
	private bool bShowLab;

	private GameObject objGetHongBao;

	void Init()
	{
		if (bInit)
		{
			return;
		}
		bInit = true;
		label = base.transform.FindChild("Label_Tip").GetComponent<UILabel>();
		sysBase = base.transform.FindChild("sysBase").GetComponent<HUDText>();
		spr = base.transform.FindChild("Sprite").GetComponent<UISprite>();
		objFindWay = base.transform.FindChild("SprFindWay").gameObject;
		objAutoFight = base.transform.FindChild("SprAutoFight").gameObject;
		labAutoFightExp = objAutoFight.transform.FindChild("Lab_AutoExp").GetComponent<UILabel>();
		eParent = base.transform.FindChild("effect");
		move_Btn = objFindWay.transform.FindChild("Move_Btn").gameObject;
		lab_Num = move_Btn.transform.FindChild("Lab_Num").GetComponent<UILabel>();
		vipIcon = move_Btn.transform.FindChild("Bg_Vip").gameObject;
		objGetHongBao = base.transform.FindChild("Btn_WantOneHongBao").gameObject;
	}

	public override void InitUI()
	{
		Init();
		Show();
		base.InitUI();
	}

	public override void Show()
	{
		Init();
		label.text = string.Empty;

		if (UnitySingleton<DataManager>.Instance.bHaveOneHongBao)
		{
			ShowBtnHongBao(true);
		}

		base.Show();
	}

	public void ShowBtnHongBao(bool bShow)
	{
		Init();

		// Once the player's "getredpacketcount" reaches OtherSetting.MaxHongBao, the button stays
		// hidden whatever bShow is, and the DataManager flag is cleared.
		if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("getredpacketcount") >= OtherSetting.MaxHongBao)
		{
			objGetHongBao.SetActive(false);

			UnitySingleton<DataManager>.Instance.bHaveOneHongBao = false;
		}
		else
		{
			objGetHongBao.SetActive(bShow);
		}
	}

	private void GetOneHongBao()
	{
	}

	public override void Hide()
	{
		Init();

		// Each spawned effect is destroyed after a 0.1 s delay rather than at once.
		for (int i = 0; i < eParent.childCount; i++)
		{
			GameObject.Destroy(eParent.GetChild(i).gameObject, 0.1f);
		}
		base.Hide();
	}

	public void ShowEffect(int effectID, Vector3 pos, float dTime, int addType = 0, object addData = null)
	{
		// While effect 194 is still loading, a request for 464 is only remembered in bShowLvUp.
		// FixedUpdate replays it with a fixed position and a 3 s duration once loading ends.
		if (eID == 194 && effectID == 464 && bLoading)
		{
			bShowLvUp = true;
			return;
		}

		// A repeat of the current effect is ignored; eID goes back to 0 when an effect times out,
		// so the same ID can play again.
		if (eID == effectID)
		{
			return;
		}

		Show();

		sPos = pos;
		delayTime_effect = dTime;

		DestroyEffect();

		// During a load, the new request is dropped, but sPos and the delay were already
		// overwritten, so the pending effect appears at the new position for the new duration.
		if (!bLoading)
		{
			eID = effectID;
			LoadEffect(addType, addData);
		}
	}

	public void ShowLabel(int stringID, Vector3 pos, float dTime)
	{
		Show();
		label.text = UnitySingleton<DataManager>.Instance.GetString(stringID);
		label.transform.localPosition = pos;
		delayTime_lab = dTime;
		label.transform.GetComponent<TweenScale>().ResetToBeginning();
		label.transform.GetComponent<TweenScale>().enabled = true;
		bShowLab = true;
	}

	public void ShowFindWay(bool bshow)
	{
		if (bshow && MyScriptController.startScript)
		{
			return;
		}

		// Unity's overloaded equality makes this true for a destroyed window.
		if (this == null)
		{
			return;
		}

		Show();

		// The auto-fight panel stays visible only when find-way is being hidden and the panel was
		// already active.
		objAutoFight.SetActive(!bshow && objAutoFight.activeSelf);
		objFindWay.SetActive(bshow);

		// When VIP index 101 has a count above 0, the item count is blanked and the VIP icon is
		// shown; otherwise the owned count of the transfer good is shown.
		lab_Num.text = MyVip.GetVipCountByIndex(101) > 0 ? string.Empty : UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(UnitySingleton<DataManager>.Instance.transferInfo.goodsName).ToString();
		vipIcon.SetActive(MyVip.GetVipCountByIndex(101) > 0);

		if (bshow)
		{
			ShowMoveTo();
		}
	}

	void ShowMoveTo()
	{
		ServerSceneType curServerSceneType = SceneManager.CurServerSceneType;

		// The move button appears only in the EMPTY, family and uncharted scene types, and only
		// when OrgName is set.
		switch (curServerSceneType)
		{
			case ServerSceneType.EMPTY:
			case ServerSceneType.REGIONAI_TYPE_FAMILY:
			case ServerSceneType.REGIONAI_TYPE_UNCHARTED:
			{
				if (!string.IsNullOrEmpty(OrgName))
				{
					move_Btn.SetActive(true);
				}
				else
				{
					move_Btn.SetActive(false);
				}

				return;
			}
		}

		move_Btn.SetActive(false);
	}

	public void ShowAutoFight(bool bshow)
	{
		if (bshow)
		{
			if(MyScriptController.startScript || SceneManager.CurClientSceneType == ClientSceneType.SCENE_LOADING)
				return;
		}

		Show();

		objFindWay.SetActive(false);
		objAutoFight.SetActive(bshow);
	}

	public void SetAutoFightExp(ulong exp, bool bShow)
	{
		if (bInit)
		{
			// Does nothing before Init; the label shows only when bShow is true and exp is
			// non-zero.
			labAutoFightExp.gameObject.SetActive(bShow && exp != 0);
			labAutoFightExp.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(500120), Helper.GetNumShowString(exp, 1));
		}
	}

	public void ShowQuestNormalTip(string str)
	{
		sysBase.Add(str, EMyColor.White, 0f, ShowHUDType.CENTER2, 20, spr, UIWidget.Pivot.Center);
	}

	public void LoadEffect(int addType, object addData)
	{
		bLoading = true;

		add_type = addType;
		add_data = addData;

		// The coroutine runs on the App singleton's object, and its callback receives the finished
		// load request.
		UnitySingleton<App>.Instance.StartCoroutine(AssetBundleManager.loader.LoadEffect(UnitySingleton<EffectManager>.Instance.GetEffectNameByID(eID), SetQuestEffect, false));
	}

	int add_type;
	object add_data;

	void SetQuestEffect(AssetBundleLoadAssetOperation request)
	{
		GameObject effect = request.GetAsset<GameObject>();

		if (effect != null)
		{
			objEffect = GameObject.Instantiate(effect) as GameObject;
			objEffect.transform.parent = eParent;
			objEffect.transform.localPosition = sPos;
			objEffect.transform.localScale = Vector3.one;
			objEffect.SetActive(true);

			bShowEffect = true;
		}

		// bLoading is cleared even when the asset is null, but bShowEffect is set only on success,
		// so the timer runs only for a real object.
		bLoading = false;
		add_type = 0;
		add_data = null;
	}

	float moveCool = 2.0f;
	float oneSeconds = 1.0f;
	bool bMoveCool;

	void FixedUpdate()
	{
		if (bShowEffect)
		{
			delayTime_effect -= Time.deltaTime;

			if (delayTime_effect < 0)
			{
				eID = 0;
				DestroyEffect();

				bShowEffect = false;
			}
		}

		if (bShowLab)
		{
			delayTime_lab -= Time.deltaTime;

			if (delayTime_lab < 0)
			{
				label.text = string.Empty;
				bShowLab = false;
			}
		}

		if (bShowLvUp && !bLoading)
		{
			ShowEffect(464, new Vector3(-0, 270f, 0f), 3.0f);
			bShowLvUp = false;
		}

		// oneSeconds lowers moveCool once per second, so with moveCool at 2 the transfer in Move
		// stays blocked for about two seconds.
		if (bMoveCool)
		{
			oneSeconds -= Time.fixedDeltaTime;

			if (oneSeconds <= 0.01f)
			{
				oneSeconds = 1.0f;
				moveCool--;
			}

			if (moveCool <= 0.01f)
			{
				moveCool = 2.0f;
				bMoveCool = false;
			}
		}

		UpdateNGG();
	}

	public void DestroyEffect()
	{
		if (objEffect != null)
		{
			Destroy(objEffect);
		}
	}

	public static void ClearData()
	{
		OrgName = string.Empty;
	}

	public void Move()
	{
		// A non-zero CarriageID blocks moving and shows a message instead.
		if (UnitySingleton<PlayerManager>.Instance.MainPlayer.CarriageID != 0u)
		{
			UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 150410, MessageDisposType.NULL);
			return;
		}

		if (!string.IsNullOrEmpty(OrgName))
		{
			PosItem monsterPosInfo = UnitySingleton<DataManager>.Instance.GetMonsterPosInfo(OrgName);
			// When the target is on a type 101 map and the current map is not, the target map is
			// set and a confirm prompt opens instead of transferring.
			if (UnitySingleton<SceneManager>.Instance.GetMapType((int)monsterPosInfo.mapid) == 101 && UnitySingleton<SceneManager>.Instance.GetMapType((int)SceneManager.CurMapID) != 101)
			{
				UnitySingleton<PlayerManager>.Instance.MainPlayer.tragetquest.SetTargetMap(monsterPosInfo.mapid);
				string tips = string.Format(UnitySingleton<DataManager>.Instance.GetString(150368), UnitySingleton<DataManager>.Instance.GetString(UnitySingleton<SceneManager>.Instance.GetMapName((int)monsterPosInfo.mapid)));
				UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, tips, MessageDisposType.EnterRoom);
			}
			else if (!bMoveCool)
			{
				TransferManager.Transfer_Quest(OrgName);

				bMoveCool = true;
			}
		}
	}

	public static void OnClickNGG()
	{
		_update_NGG = true;
	}

	void UpdateNGG()
	{
		if (_update_NGG)
		{
			_update_NGG = false;
			// A queued click acts only while the move button is visible; otherwise it is dropped.
			if (move_Btn != null && move_Btn.gameObject.activeSelf)
			{
				Move();
			}
		}
	}
}
