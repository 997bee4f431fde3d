/*
 * Builds a two-line summary from the first two wing bonus entries in the wing config, using the
 * main player's level on each, and writes it to the LabPro label. InitCompent resolves the label
 * and collider once. SetData needs at least two non-null entries; otherwise it leaves the object
 * as it was. A missing server record hides the object.
 */
using UnityEngine;

public class Itme_GWCQP : MonoBehaviour {

    UILabel labpro;
    UILabel labTip;
    BoxCollider co;
    bool bInit = false;

    private void InitCompent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        labpro = transform.FindChild("LabPro").GetComponent<UILabel>();
        co = GetComponent<BoxCollider>();
    }

    public void SetData()
    {
        InitCompent();
        // Entry 0 drives the first line and entry 1 the second.
        if (UnitySingleton<DataManager>.Instance.wingConfig.wJL.wJLProList.Count > 1 &&
               UnitySingleton<DataManager>.Instance.wingConfig.wJL.wJLProList[0]!=null&&
               UnitySingleton<DataManager>.Instance.wingConfig.wJL.wJLProList[1]!=null)
        {
            ServerWingInfo gwserver = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetOneSWIByListID(UnitySingleton<DataManager>.Instance.wingConfig.wJL.wJLProList[0].listID);
            ServerWingInfo swiserver = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetOneSWIByListID(UnitySingleton<DataManager>.Instance.wingConfig.wJL.wJLProList[1].listID);
            if (gwserver == null || swiserver == null)
            {
                Hide();
                return;
            }

            string strGW = string.Empty;
            WingJLLevel Wjl = UnitySingleton<DataManager>.Instance.wingConfig.wJL.wJLProList[0].GetOneWingJLLevelByLv((int)gwserver.curLv);
            // At level 0 the heading is formatted with an empty argument and string 900350 is
            // appended.
            if (gwserver.curLv == 0)
            {
                strGW = string.Format(MyColor.SetColor(string.Format(UnitySingleton<DataManager>.Instance.GetString(900346), string.Empty), EMyColor.DarkGold) + UnitySingleton<DataManager>.Instance.GetString(900350));
            }
            if (gwserver.curLv > 0 && Wjl != null)
            {
                
                // Stored values are tenths of a percent, e.g. value 25 shows 2.5%; the chapter
                // figure is scaled the same way.
                strGW = MyColor.SetColor( string.Format(UnitySingleton<DataManager>.Instance.GetString(900346), ": " + ((float)Wjl.value / 10.0f) + "%" + UnitySingleton<DataManager>.Instance.GetString(900351) + " " + UnitySingleton<DataManager>.Instance.GetString(900353) + ((float)Wjl.chapter / 10.0f) + "%"), EMyColor.DarkGold);
            }
            string strSWI = string.Empty;
            WingJLLevel SWIjl = UnitySingleton<DataManager>.Instance.wingConfig.wJL.wJLProList[1].GetOneWingJLLevelByLv((int)swiserver.curLv);
            if (swiserver.curLv == 0)
            {
                strSWI = string.Format(MyColor.SetColor(string.Format(UnitySingleton<DataManager>.Instance.GetString(900347), string.Empty), EMyColor.DarkGold) + UnitySingleton<DataManager>.Instance.GetString(900350));
            }
            if (swiserver.curLv > 0 && SWIjl != null)
            {
                strSWI = MyColor.SetColor( string.Format(UnitySingleton<DataManager>.Instance.GetString(900347), ": " + ((float)SWIjl.value / 10.0f) + "%" + UnitySingleton<DataManager>.Instance.GetString(900352) + " " + UnitySingleton<DataManager>.Instance.GetString(900353) + ((float)SWIjl.chapter / 10.0f) + "%"), EMyColor.DarkGold);
            }
            // The second line is only appended when the first line was built.
            if (!string.IsNullOrEmpty(strGW))
            {
                strGW += "\n";
                strGW += strSWI;
            }
            else
            {
                Hide();
            }
            labpro.text = strGW;
            gameObject.SetActive(true);
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
