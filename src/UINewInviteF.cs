/*
 * Shows the invite-code panel and sends a bind request. ShowUI runs Init once. When infoMsg is
 * set, it takes the bound code and name from infoMsg, lets rMsg override them when present, and
 * appends aMsg's name to the invited-friend list. It then switches between the input view and the
 * bound-state view. FixedUpdate calls ShowUI(true) whenever IsRefreshUI is set. ClearMsg resets
 * the three static messages. _SendMsg sends the typed text as the code, and CopyText copies the
 * player's own code label.
 */
using System.Text;
using UnityEngine;

//新邀请好友
public class UINewInviteF : MonoBehaviour
{
    private bool bInit;
    //邀请码
    private UILabel myCode;
    //邀请过的好友
    private UILabel myFriends;
    //绑定码
    private GameObject objInput;
    /// <summary>
    /// Holds the bound code and friend labels. It is shown in place of objInput once a code is
    /// bound.
    /// </summary>
    private GameObject objState;
    private UIInput myInput;
    private UILabel labUCode;
    private UILabel labFriend;

    public static MSGS2C_INVITECODE_INFO infoMsg;
    public static MSGS2C_INVITECODE_BINDRESULT rMsg;
    public static MSGS2C_INVITECODE_ADDPLAYER aMsg;

    //更新
    public static bool IsRefreshUI = false;

    /// <summary>
    /// These three fields persist across ShowUI calls, so a name taken from an earlier aMsg stays
    /// appended even after aMsg is cleared.
    /// </summary>
    string code;
    string fName;
    string addName;

    public static void ClearMsg()
    {
        infoMsg = null;
        rMsg = null;
        aMsg = null;
    }

    private void Init()
    {
        if (bInit)
            return;

        bInit = true;

        myCode = transform.FindChild("Lab_mI").GetComponent<UILabel>();
        myFriends = transform.FindChild("Lab_mF").GetComponent<UILabel>();

        objInput = transform.FindChild("objInput").gameObject;
        objState = transform.FindChild("objState").gameObject;

        myInput = objInput.transform.FindChild("Input").GetComponent<UIInput>();
        labUCode = objState.transform.FindChild("Lab_I").GetComponent<UILabel>();
        labFriend = objState.transform.FindChild("Lab_N").GetComponent<UILabel>();
    }

    /// <summary>
    /// 展示UI
    /// </summary>
    /// <param name="IsCanOpen"></param>
    public void ShowUI(bool IsCanOpen)
    {
        Init();
        //设置UI
        if (infoMsg != null)
        {
            code = infoMsg.szBindInviteCode;
            fName = infoMsg.szBindInviteName;

            //绑定返回
            if(rMsg != null)
            {
                // A bind reply takes precedence over the code and name held in infoMsg.
                code = rMsg.szBindInviteCode;
                fName = rMsg.szBindInviteName;
            }

            if (aMsg != null)
            {
                addName = aMsg.szBeInviteRoleName;
            }

            if (code == null)
            {
                // With no bound code only the input is cleared, and the state labels keep their
                // earlier text.
                myInput.value = "";
            }
            else
            {
                labUCode.text = code;

                // A bound code with a null friend name shows an empty friend label.
                if (fName != null)
                {
                    labFriend.text = fName;
                }
                else
                {
                    labFriend.text = "";
                }
            }

            // The input is shown only when the bound code is null or the empty string. Any other
            // value shows the bound state.
            objInput.SetActive(string.IsNullOrEmpty(code));
            objState.SetActive(!string.IsNullOrEmpty(code));

            myCode.text = infoMsg.szSelfInviteCode;
            string s = "";
            string n = "";

            // Names are joined with single spaces and null names are skipped, so A, null, B gives
            // "A B". s copies n after each pass, so a num of 0 leaves it empty.
            for (int i = 0; i < infoMsg.num; ++i)
            {
                if (infoMsg.data[i].szBeInviteRoleName != null)
                {
                    if (!string.IsNullOrEmpty(n))
                    {
                        n += " ";
                    }

                    n += infoMsg.data[i].szBeInviteRoleName;
                }

                s =n;
            }

            // The space is added even when s is empty, so a lone added name gets a leading space.
            if (!string.IsNullOrEmpty(addName))
            {
                s += " ";

                s += addName;
            }

            myFriends.text = s;
        }

        //打开UI
        gameObject.SetActive(IsCanOpen);
    }


    //绑定
    public void _SendMsg()
    {
        Init();

        // Only the exact empty string is refused, and text made of spaces is sent as is.
        if (myInput.value == "")
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(900388));
            return;
        }

        MSGC2S_INVITECODE_BIND sMsg = new MSGC2S_INVITECODE_BIND();
        // The typed text goes out unchanged as the code to bind.
        sMsg.invitecode = myInput.value;

        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(sMsg));
    }

    //复制邀请码
    public void CopyText()
    {
        TextEditor te = new TextEditor();
        te.text = myCode.text;
        te.OnFocus();
        // TextEditor.Copy puts the focused text, here the player's own invite code, on the system
        // clipboard.
        te.Copy();
    }

    //Help
    public void ShowHelp()
    {
        UnitySingleton<UIManager>.Instance.ShowHelp(11100210, CommonItemIndex.CommonItemIndex_BTN_Help, NGUIText.Alignment.Left);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    private void FixedUpdate()
    {
        //刷新
        if (IsRefreshUI)
        {
            // The flag is cleared before the redraw. ShowUI(true) also makes the panel active.
            IsRefreshUI = false;
            ShowUI(true);
        }

    }
}
