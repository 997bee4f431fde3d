using UnityEngine;

/// <summary>A row of the friend rebate list: the friend, the gems and the claim button.</summary>
public class Item_Rebate : MonoBehaviour
{
    /// <summary>The seqid of the rebate shown.</summary>
    public int ID;

    public void SetData(MyFriendsRebateInfo info, int state)
    {
        ID = info.seqid;
        gameObject.SetActive(true);
        transform.FindChild("Lab_Name").GetComponent<UILabel>().text = info.szName;
        transform.FindChild("Lab_Gem").GetComponent<UILabel>().text = info.nGem.ToString();
        transform.FindChild("Btn_Get").gameObject.SetActive(state == 0);
        transform.FindChild("sprIsGet").gameObject.SetActive(state != 0);
    }

    /// <summary>The claim button (Btn_Get).</summary>
    public void _OnClick(string name)
    {
        MSGC2S_INVITECODE_GETREWARD msg = new MSGC2S_INVITECODE_GETREWARD();
        msg.seqid = ID;
        UnitySingleton<NetManager>.Instance.SendMsg(msg);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
