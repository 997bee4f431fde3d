using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The NPC talk lives on the second UI camera: its root ("UIRoot2") shows while the main UI root is
/// hidden. The talk boxes of the server (MSGS2C_OPENNEWTALKBOX, ...EX) reach UINPCTalk.ShowTalk.
/// </summary>
public partial class UIManager
{
    public const string Root2Name = "UIRoot2";
    GameObject root2;
    UINPCTalk npcTalk;

    public GameObject UIRoot2
    {
        get
        {
            if (root2 == null)
            {
                root2 = GameObject.Find(Root2Name) ?? new GameObject(Root2Name);
                Object.DontDestroyOnLoad(root2);
            }
            return root2;
        }
    }

    public void ShowUICamera2()
    {
        UIRoot2.SetActive(true);
    }

    public void HideUICamera2()
    {
        UIRoot2.SetActive(false);
    }

    /// <summary>
    /// Queues a talk's lines (Global.talkMovieList) and plays them in the story movie (UITalkMovie)
    /// with the quest they belong to (state 1 accepts it when the talk ends, 2 claims its reward); a
    /// talk of no lines queues nothing. While a movie plays, the lines wait in the queue.
    /// </summary>
    public void AddTalkMovie(int talkID, int groupID, int questID, int questState, int npcID, bool special)
    {
        List<TalkChat> lines = new List<TalkChat>(UnitySingleton<DataManager>.Instance.GetTalkMovie(talkID));
        if (lines.Count == 0)
            return;
        Global.talkMovieList.Enqueue(lines);
        GetTalkMovie().ShowTalkMovie(groupID, questID, questState, npcID);
    }

    /// <summary>The story movie and its skip bar (UITalkMovie_Top), made under the second root once, hidden.</summary>
    public UITalkMovie GetTalkMovie()
    {
        GameObject go = GetUIByID(UI_ID_NAME.UITalkMovie);
        if (go == null)
        {
            GameObject top = Open(UI_ID_NAME.UITalkMovie_Top);
            top.transform.SetParent(UIRoot2.transform, false);
            top.SetActive(false);
            go = Create(UI_ID_NAME.UITalkMovie);
            go.transform.SetParent(UIRoot2.transform, false);
            go.GetComponent<UITalkMovie>().InitUI();
        }
        return go.GetComponent<UITalkMovie>();
    }

    public static void AddNPCTalkHandlers(NetManager net)
    {
        net.AddHandler<MSGS2C_OPENNEWTALKBOX>(msg => UnitySingleton<UIManager>.Instance.GetNPCTalk().ShowTalk(msg));
        net.AddHandler<MSGS2C_OPENNEWTALKBOXEX>(msg => UnitySingleton<UIManager>.Instance.GetNPCTalk().ShowTalk(msg));
    }

    /// <summary>The talk window and its bottom panel (UINpcTalk_Bottom), made under the second root once.</summary>
    public UINPCTalk GetNPCTalk()
    {
        if (npcTalk != null)
            return npcTalk;
        GameObject bottom = Open(UI_ID_NAME.UINpcTalk_Bottom);
        bottom.transform.SetParent(UIRoot2.transform, false);
        bottom.SetActive(false);
        GameObject prefab = Resources.Load<GameObject>("UI/UINPCTalk");
        UIPrefabs.Build("UINPCTalk", prefab);
        GameObject go = Object.Instantiate<GameObject>(prefab, UIRoot2.transform);
        go.name = "UINPCTalk";
        npcTalk = go.GetComponent<UINPCTalk>();
        npcTalk.InitUI();
        return npcTalk;
    }
}
