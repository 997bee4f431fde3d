/*
 * Displays one adventure NPC entry and handles its buttons and swipe. SetData fills in the name,
 * level and place and starts an async picture load. If the quest manager has progress for the NPC,
 * it also sets the star width, the cohesion slider and one of the lock, in-progress or go states.
 * FindNpc sends a path request for the NPC last passed to SetData. Horizontal drag distance adds
 * up between OnDragStart and release, and OnPress turns it into a page change.
 */
using UnityEngine;

public class Item_AdQuest : MonoBehaviour
{
    /// <summary>
    /// Id from the last SetData call; FindNpc sends it, so it stays 0 until data has been set.
    /// </summary>
    int curID = 0;
    /// <summary>
    /// Set in SetData by the level check; FindNpc refuses to send while it is true.
    /// </summary>
    bool bLock = false;
    bool bInit = false;
    UILabel labLv;
    UILabel labNum;
    UILabel labName;
    UISlider slider;
    UILabel labPlace;
    UISprite sprStar;
    UITexture texture;
    GameObject objBtn;
    GameObject objLock;
    GameObject objDoing;
    float DragX;
    bool IsDrag = false;
    bool canMove = true;

    /// <summary>
    /// Caches the child widgets on first use only; every public entry point calls it before
    /// touching a widget field.
    /// </summary>
    void Init()
    {
        if (bInit)
            return;
        bInit = true;

        labName = transform.FindChild("Function/LabName").GetComponent<UILabel>();
        labLv = transform.FindChild("Function/Lab_Lv").GetComponent<UILabel>();
        labPlace = transform.FindChild("Function/Lab_Place").GetComponent<UILabel>();
        labNum = transform.FindChild("Function/Lab_Num").GetComponent<UILabel>();
        sprStar = transform.FindChild("Function/star").GetComponent<UISprite>();
        texture = transform.FindChild("Function/Texture").GetComponent<UITexture>();
        slider = transform.FindChild("Slider").GetComponent<UISlider>();
        objLock = transform.FindChild("objLock").gameObject;
        objDoing = transform.FindChild("State_doing").gameObject;
        objBtn = transform.FindChild("Btn_Go").gameObject;
    }

    public void SetData(AdventureNPC info)
    {
        Init();
        if (info == null) return;
        //icon
        texture.mainTexture = null;
        this.gameObject.SetActive(true);
        curID = info.id;
        // The load runs on the App object, so hiding this row does not stop it.
        App.Instance.StartCoroutine(AssetBundleManager.loader.LoadTexture(info.texture, SetTexture));
        labName.text = DataManager.Instance.GetString(info.nameIndex);
        labLv.text = info.levellimit + DataManager.Instance.GetString(150782);
        labPlace.text = DataManager.Instance.GetString(info.placeIndex);

        //star
        AdventureInfo aInfo = QuestManager.Instance.GetAdventureInfo(info.id);
        // Without progress data the method stops here, leaving star, slider and button objects as
        // a previous call left them.
        if (aInfo == null)
            return;

        // 35 width units per star, e.g. 3 stars give a width of 105.
        sprStar.width = 35 * aInfo.star;
        // Equal counts mean every star level is reached. Otherwise starList[star] is the next
        // level's target: star 1, cohesion 30 and target 50 give "30/50" and a slider of 0.6. The
        // * 1.0f forces floating-point division.
        if (aInfo.star == info.starList.Count)
        {
            labNum.text = DataManager.Instance.GetString(150787);
            slider.value = 1.0f;
        }
        else
        {
            labNum.text = aInfo.cohesion.ToString() + "/" + info.starList[aInfo.star].cohesion;
            slider.value = aInfo.cohesion * 1.0f / info.starList[aInfo.star].cohesion;
        }

        //btn
        objDoing.SetActive(false);
        objBtn.SetActive(true);
        // The assignment inside the condition stores the lock state for FindNpc as well as testing
        // it.
        if (bLock = (PlayerManager.Instance.MainPlayer.byLevel < info.levellimit))
        {
            objLock.SetActive(true);
            aInfo = null;
            return;
        }

        objLock.SetActive(false);
        // The NPC the manager reports as in progress shows the doing marker instead of the go
        // button.
        bool bSame = (QuestManager.Instance.adventureID == info.id);
        objDoing.SetActive(bSame);
        objBtn.SetActive(!bSame);
        aInfo = null;
    }

    public void SetTexture(AssetBundleLoadAssetOperation request)
    {
        Texture texture2 = request.GetAsset<Texture>();
        if (texture2 != null)
        {
            texture.mainTexture = texture2;
        }
    }

    public void FindNpc()
    {
        // Any adventure already in progress blocks a new request, and this is checked before the
        // lock.
        if (QuestManager.Instance.adventureID != 0)
        {
            UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(150789));
            return;
        }
		if(bLock)
		{
			UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(170184));
			return;
		}

        MSGC2S_MISC_ADVENTURE_PATHWAYNPC sendMsg = new MSGC2S_MISC_ADVENTURE_PATHWAYNPC();
        sendMsg.id = curID;
        NetManager.Instance.GetGameNet().Send(MySerializer.Serialize(sendMsg));
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }


    public void OnDragStart()
    {
        IsDrag = true;
        canMove = true;
    }

    public void OnDrag(Vector2 detail)
    {
        if (canMove)
            DragX += detail.x;
    }

    void OnPress(bool isPressed)
	{
        // Only a release that follows a drag counts. More than 10 units to the right pages with
        // true, more than 10 to the left pages with false, and the total is reset either way.
        if (isPressed == false && IsDrag)
        {
            IsDrag = false;
            if (DragX > 10)
            {
                UIAdventureQuest.changePage(true);
            }
            if (DragX < -10)
            {
                UIAdventureQuest.changePage(false);
            }

            DragX = 0;
        }
    }

}
