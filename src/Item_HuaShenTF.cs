/*
 * Draws one talent node in a talent tree. SetData stores the talent and its current level,
 * refreshes the icon, the level text and the lock, then calls SetArrow. SetArrow searches the
 * shared UIHuaShenTF.Item_HSTFs array for the nodes holding this talent's prerequisites. It places
 * up to two arrow sprites between those nodes and this one. A click hands this node to UIHuaShenTF
 * through static fields.
 */
using UnityEngine;
using System;

public class Item_HuaShenTF : MonoBehaviour
{
    bool bInit;
    public HuaShenTianFu TheTianFu;
    public int NowLevel;
    Transform Arrow1;
    UISprite Spr_Arrow1;
    Transform Arrow2;
    UISprite Spr_Arrow2;
    UISprite Spr_HSTF;
    UILabel Lab_LvName;
    GameObject Spr_Lock;

    
    void Init()
    {
        if (bInit) return;
        bInit = true;
        Spr_HSTF = GetComponent<UISprite>();
        Lab_LvName = transform.Find("Lab_LvName").GetComponent<UILabel>();
        Spr_Lock = transform.Find("Spr_Lock").gameObject;

        Arrow1 = transform.FindChild("Arrow1");
        Spr_Arrow1 = Arrow1.GetComponent<UISprite>();
        Arrow2 = transform.FindChild("Arrow2");
        Spr_Arrow2 = Arrow2.GetComponent<UISprite>();
        
    }
    public void SetData(HuaShenTianFu TianFu, int Level)
    {
        Init();
        if (TianFu == null)
        {
            gameObject.SetActive(false);
        }
        else
        {
            TheTianFu = TianFu;
            NowLevel = Level;
            SetShow();
            gameObject.SetActive(true);
        }
        SetArrow();
    }

    public void SetArrow()
    {
        bool b1 = false;
        bool b2 = false;
        // Id of the first talent in the player's occupation list; arrows coming from that talent
        // are never drawn. The list must be non-empty.
        int id=UnitySingleton<DataManager>.Instance.xmlHSTFData.GetHSTFSByOcc(UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation).HuaShenTianFus[0].id;
        for (int i = 0; i < UIHuaShenTF.Item_HSTFs.Length; i++)
        {
            if (UIHuaShenTF.Item_HSTFs[i] == null) continue;
            // A zero in either prerequisite field ends that loop pass before the arrow for that
            // field is set.
            if(TheTianFu.PreTianFuID==0) continue;
            if (UIHuaShenTF.Item_HSTFs[i].TheTianFu.id == TheTianFu.PreTianFuID&&TheTianFu.PreTianFuID!=id)
            {
                Transform trans = UIHuaShenTF.Item_HSTFs[i].transform;

                // The arrow sits at the midpoint of the two nodes; positions (0,0,0) and (2,4,0)
                // put it at (1,2,0).
                Arrow1.position = new Vector3((trans.position.x + transform.position.x) / 2f, (trans.position.y + transform.position.y) / 2f, (trans.position.z + transform.position.z) / 2f);
                // Setting right turns the arrow's local x axis from the prerequisite toward this
                // node, so a sprite drawn along x points at this talent.
                Arrow1.right = (transform.position - trans.position);
                b1 = true;
            }
            if (TheTianFu.PreTianFuID2 == 0) continue;
            if (UIHuaShenTF.Item_HSTFs[i].TheTianFu.id == TheTianFu.PreTianFuID2 && TheTianFu.PreTianFuID2!=id)
            {
                Transform trans = UIHuaShenTF.Item_HSTFs[i].transform;

                Arrow2.position = new Vector3((trans.position.x + transform.position.x) / 2f, (trans.position.y + transform.position.y) / 2f, (trans.position.z + transform.position.z) / 2f);
                Arrow2.right = (transform.position - trans.position);
                b2 = true;
            }
        }
        // Any arrow whose prerequisite node was not found stays hidden.
        Arrow1.gameObject.SetActive(b1);
        Arrow2.gameObject.SetActive(b2);
    }
    public void SetShow()
    {
        Spr_HSTF.spriteName = TheTianFu.SkillIcon;

        // Level text reads current over maximum, for example 2/5.
        string str = NowLevel.ToString() + "/" + TheTianFu.MaxLevel;
        Lab_LvName.text = str.Replace("\\n", "\n");
        // The lock shows while the player's learned talents do not contain this talent's id.
        Spr_Lock.SetActive(!UIHuaShenTF.Player_HSTFs.ContainsKey(TheTianFu.id));
    }
    void OnClick()
    {
        UIHuaShenTF.bSelect = true;
        UIHuaShenTF.Select_ItemHSTF = this;
    }
}
