/*
 * Adds a countdown to the message tip. After the usual tip shows, a coroutine writes the seconds
 * left into Lab_Time once a second. When time runs out while the tip is still an active
 * MessageSureTime box, it clicks the close button. Each call bumps timedTip, so an older countdown
 * stops once a newer one starts.
 */
using System.Collections;
using UnityEngine;

/// <summary>The message box that answers by itself (Close) when its time runs out, showing the seconds left in Lab_Time.</summary>
public partial class UIManager
{
    int timedTip;

    public void ShowMyMessageTip(MessageTipType tipType, string text, MessageDisposType disposType, int time, MessageTipEvent callback, object data)
    {
        ShowMyMessageTip(tipType, text, disposType, callback, data);
        GameObject go = GetUIByID(UI_ID_NAME.UIMessageTip);
        if (go != null)
            StartCoroutine(TipCountdown(go, ++timedTip, time));
    }

    IEnumerator TipCountdown(GameObject go, int id, int time)
    {
        UILabel lab = go.transform.Find("Lab_Time").GetComponent<UILabel>();
        // The loop stops early if the tip is hidden; for example, a time of 3 shows 3, 2 and 1
        // over three seconds.
        for (; time > 0 && id == timedTip && go.activeSelf; time--)
        {
            lab.text = time.ToString();
            yield return new WaitForSeconds(1f);
        }
        // A newer countdown owns the label, so this one leaves it alone.
        if (id != timedTip)
            yield break;
        lab.text = string.Empty;
        if (go.activeSelf && go.GetComponent<UIMessageTip>().TipType == MessageTipType.MessageSureTime)
            go.GetComponent<UIMessageTip>()._OnClick("Btn_Close");
    }
}
