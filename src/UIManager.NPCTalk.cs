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
    /// Queues a talk's lines for the story movie screen (UITalkMovie, not in the build yet, which
    /// would also take the quest they belong to; state 1 accepts it); a talk of no lines queues nothing.
    /// </summary>
    public void AddTalkMovie(int talkID, int groupID, int questID, int questState, int npcID, bool special)
    {
        List<TalkChat> lines = UnitySingleton<DataManager>.Instance.GetTalkMovie(talkID);
        if (lines.Count == 0)
            return;
        TalkMovies.Enqueue(lines);
    }

    public static readonly Queue<List<TalkChat>> TalkMovies = new Queue<List<TalkChat>>();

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
