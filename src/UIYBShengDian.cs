/*
 * Shows one book's details and its activation requirement, and sends the activation request.
 * SetData runs Init once to bind child widgets, then looks up the book by a goods id and, from the
 * book, the hero and the required goods. It fills the labels, the requirement slot and four
 * property rows, and starts an asynchronous texture load that LoadedHander completes. SetChange
 * shows or hides the upgrade controls based on the hero's state. FixedUpdate polls the static
 * refreshData and isUpgrade flags to refresh that state, show a tip and play a particle effect.
 */
using UnityEngine;

public class UIYBShengDian :MonoBehaviour {
    BookInfo curBook;
    Item_Good needGoods;
    /// <summary>
    /// The array length uses MaxBookEffect, a const, so it can be used here even though it is
    /// declared further down.
    /// </summary>
    Item_YBExPro[] items = new Item_YBExPro[MaxBookEffect];
    UITexture texture;
    UILabel  labShow, labName;
    GameObject Btn_upgrade;
    GoodsData gd;
    HeroInfo curhero;
    bool bInit = false;
    const int MaxBookEffect = 4;
    private ParticleSystem objParticle = null;

    void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        needGoods = transform.FindChild("NeedGood").GetComponent<Item_Good>();

        texture = transform.FindChild("CmapPanel/Tabel/Item_Pro1/Texture").GetComponent<UITexture>();
        labShow = transform.FindChild("CmapPanel/Tabel/Item_Pro1/Show").GetComponent<UILabel>();
        labName = transform.FindChild("CmapPanel/Tabel/Item_Pro1/Name").GetComponent<UILabel>();
        Btn_upgrade = transform.FindChild("btn_CmapUpgrade").gameObject;

        objParticle = transform.FindChild("bao_glow").GetComponent<ParticleSystem>();

        for (int i = 0; i < MaxBookEffect; i++)
        {
            // Children Upgrad1 to Upgrad4 fill slots 0 to 3, one per book property.
            items[i] = transform.FindChild("CmapPanel/Tabel/Item_Pro2/Grid/Upgrad" + (i + 1)).GetComponent<Item_YBExPro>(); ;
        }
    }

    //显示UI
    public void SetData(int id)
    {
        Init();
        gameObject.SetActive(true);

        curBook = UnitySingleton<DataManager>.Instance.GetYBBookByNeedGoodID(id);
        // When no book matches, the panel is already visible but keeps the contents of the
        // previous call.
        if (curBook == null)
        {
            return;
        }
        // needIndex is used both as the key for the hero and as the id of the required goods.
        curhero = UnitySingleton<DataManager>.Instance.GetYBByShengDianID(curBook.needIndex);

        gd = UnitySingleton<GoodsManager>.Instance.GetGoods(curBook.needIndex);
        labName.text = UnitySingleton<DataManager>.Instance.GetString(curBook.bookNameID);

        // The looked-up string is formatted with the required level, then the goods name.
        labShow.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(5500547), curBook.needLv, gd.GetName(true));
        needGoods.SetData(gd);
        // Shows the required count against how many of that goods the player holds.
        needGoods.SetNumShow(curBook.needCount, (int)UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(curBook.needIndex));


        SetChange();
        texture.name = gd.IconName;

        // The name is stored before the load starts, so LoadedHander can reject a texture whose
        // name differs, for example one from an earlier call that finishes late.
        ShengDianName = curBook.BookTexteure;
        UnitySingleton<App>.Instance.StartCoroutine(AssetBundleManager.loader.LoadTexture(ShengDianName, LoadedHander));

        for (int i = 0; i < MaxBookEffect; i++)
        {
            // BookProps is read at indices 0 to 3, so each book must carry at least MaxBookEffect
            // entries.
            items[i].SetBookData(curBook.BookProps[i].PorpType, curBook.BookProps[i].PorpValue);
        }
    }

    string ShengDianName = string.Empty;

    void LoadedHander(AssetBundleLoadAssetOperation request)
    {
        // The coroutine runs on another object, so this != null uses Unity's overloaded check,
        // which is false once this component is destroyed.
        if (this != null && request != null)
        {
            Texture originalObject = request.GetAsset<Texture>();

            if (originalObject != null && originalObject.name == ShengDianName)
            {
                texture.mainTexture = originalObject;
                texture.enabled = true;
            }
        }
    }
    
    
    
    //发送升级协议
    public void SentMsg()
    {
        // The level check comes first: below the book's required level, a tip is shown and nothing
        // is sent.
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerYBLevelByHeroID(curhero.heroID) < curBook.needLv)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(5500556));
            return;
        }

        // This checks only that the player holds the goods at all, not needCount. The message
        // carries just the hero id.
        Goods needMaterial = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetGoods(gd.GoodsName);
        if (needMaterial != null)
        {
            MSGC2S_HEROHOUSE_ACTIVATION_BOOK msg = new MSGC2S_HEROHOUSE_ACTIVATION_BOOK();
            msg.heroID = curhero.heroID;
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));


        }
        else
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(5500555));
        }

    }


    void SetChange()
    {
        // State 1 hides the upgrade button and the requirement slot; any other value shows them.
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerYBShengDianState(curhero.heroID) == 1)
        {
            Btn_upgrade.SetActive(false);
            needGoods.gameObject.SetActive(false);
        }
        else
        {
            Btn_upgrade.SetActive(true);
            needGoods.gameObject.SetActive(true);
        }
    }

    //隐藏UI
    public void Hide()
    {
        gameObject.SetActive(false);
    }

    void FixedUpdate()
    {
        // refreshData is cleared after it is handled, so the tip shows once each time the flag is
        // set.
        if (refreshData)
        {
            SetChange();
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(5500554));
            refreshData = false;
            // isUpgrade is cleared only when the particle system exists and plays.
            if (isUpgrade && objParticle != null)
            {
                isUpgrade = false;
                objParticle.Play();
            }
        }
    }

    /// <summary>
    /// Both flags are static, so every instance shares them.
    /// </summary>
    public static bool refreshData = false,isUpgrade = false;
}
