/*
 * Shows one selectable monster entry. SetData fills the flag sprite and the description label,
 * then starts an asynchronous texture load, and LoadedHander applies the texture when it arrives.
 * A click stores the monster id in static fields of UIHuaShenFB for that window to read. Init
 * caches the child components lazily, so SetData and SetSelect work even before the object has run
 * any Unity callback.
 */
using UnityEngine;
using System;

public class Item_HuaShenFB : MonoBehaviour
{
    bool bInit;
    public MonsterInfo_HuaShenFuBen TheMonsterInfo;
    UILabel Lab_Name;
    public UITexture Texture;
    string TheTextureName;
    UISprite SprFlag;
    GameObject ObjCheck; 
    void Init()
    {
        if(bInit)return;
        bInit = true;
        Texture = transform.FindChild("Texture").GetComponent<UITexture>();
        Lab_Name = transform.FindChild("Monster_Info/Lab_Info").GetComponent<UILabel>();
        SprFlag = transform.FindChild("SprFlag").GetComponent<UISprite>();
        ObjCheck = transform.FindChild("ObjCheck").gameObject;
    }
    public void SetData(MonsterInfo_HuaShenFuBen monsterInfo)
    {
        Init();
        TheMonsterInfo = monsterInfo;
        SprFlag.spriteName = monsterInfo.TextIcon;
        TheTextureName = monsterInfo.MonsterTexture;
        // The coroutine runs on the App singleton rather than on this item, so the load does not
        // depend on this item being active; the item is only activated a few lines below.
        UnitySingleton<App>.Instance.StartCoroutine(AssetBundleManager.loader.LoadTexture(TheTextureName, LoadedHander));

        string str = UnitySingleton<DataManager>.Instance.GetString(monsterInfo.MonsterDesc);
        // Description strings hold a literal backslash-n pair, which is turned into a real line
        // break for the label.
        Lab_Name.text = str.Replace("\\n", "\n");
        gameObject.SetActive(true);
    }
    void LoadedHander(AssetBundleLoadAssetOperation request)
    {
        // Unity's overloaded equality makes this null once the component is destroyed, so a load
        // finishing after destruction does nothing.
        if (this != null && request != null)
        {
            UnityEngine.Texture obj = request.GetAsset<UnityEngine.Texture>();
            // The item may have been given another monster while loading. Only the texture
            // matching the latest name is used; any other stays with its bundle, which other
            // items and later loads share.
            if (obj != null && obj.name == TheTextureName)
            {
                Texture.mainTexture = obj;
                Texture.enabled = true;
            }
        }
    }
    public void SetSelect(bool isbool)
    {
        Init();
        ObjCheck.SetActive(isbool);
    }
    void OnClick()
    {
        // Only this item's check mark is turned on here.
        UIHuaShenFB.bSelectMonster = true;
        UIHuaShenFB.SelectMonsterID = TheMonsterInfo.Monsterid;
        SetSelect(true);
    }
    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
