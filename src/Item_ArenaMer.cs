/*
 * One slot of a mercenary team, showing either an empty selector or a hired mercenary's avatar.
 * Clicking a slot stores its Mark in UIMercenaryTeam.WantArenaMerNum and raises bSelect.
 * Item_PlayerMer.OnClick later uses that index to fill the slot through the two-argument SetData.
 */
using UnityEngine;

public class Item_ArenaMer : MonoBehaviour
{
    bool bInit;
    UnityEngine.GameObject Select;
    UISprite Avatar;
    public int Mark;
    public int ID;

    private void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        Select = transform.FindChild("Select").gameObject;
        Avatar = transform.FindChild("Avatar").GetComponent<UISprite>();
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void SetData(int i)
    {
        Init();
        Mark = i;
        Avatar.spriteName = null;
        Avatar.gameObject.SetActive(false);
        Select.SetActive(true);
        // ID 0 marks the slot as empty.
        ID = 0;
    }

    public void SetData(string sprite, int id)
    {
        Init();
        ID = id;
        Avatar.spriteName = sprite;
        Avatar.gameObject.SetActive(true);
        Select.SetActive(false);
    }

    void OnClick()
    {
        UIMercenaryTeam.bSelect = true;
        UIMercenaryTeam.WantArenaMerNum = Mark;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
