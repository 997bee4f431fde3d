/*
 * Quest tracker row. SetData fills the title, description and count, and places the count and
 * complete marker just past the description's printed width. ShowTime then starts a per-second
 * countdown run by FixedUpdate. Each tick writes the remaining seconds back to the matching quest
 * and appends them in green to the title.
 */
using UnityEngine;

public class Item_questLeft : MonoBehaviour
{
    int gId = 0;
    int qId = 0;
    UILabel labDes;
    UILabel labNum;
    int showtime = 0;
    bool bInit = false;
    GameObject _labQuestC;
    UILabel labTypeLvName;
    string questName = string.Empty;
    bool bShowTime = false;
    float updatetime = 1.0f;

    void Init()
    {
        // Later calls reset the quest ids and stop any running countdown, so a reused row does not
        // keep ticking an old quest.
        if (bInit)
        {
            gId = 0;
            qId = 0;
            bShowTime = false;

            return;
        }

        bInit = true;
        labTypeLvName = transform.FindChild("Label_TypeLvName").GetComponent<UILabel>();
        labDes = transform.FindChild("Label_Dec").GetComponent<UILabel>();
        labNum = transform.FindChild("Label_num").GetComponent<UILabel>();
        _labQuestC = transform.FindChild("_labComplete").gameObject;
    }

    public void SetData(string name, string type, string des, string num, bool bShC)
    {
        Init();
        this.gameObject.name = name;

        labTypeLvName.text = questName = type;
        labDes.text = des;
        labNum.text = num;

        // E.g. a description printed 120 wide puts the count at x 130 and the marker at x 125.
        labNum.transform.localPosition = new Vector3(labDes.printedSize.x + 10f, 7, 0);
        _labQuestC.transform.localPosition = new Vector3(labDes.printedSize.x + 5f, 7, 0);

        _labQuestC.SetActive(bShC);
        this.gameObject.SetActive(true);
    }

    public void ShowTime(int gid, int qid, int time)
    {
        // updatetime is not reset here, so the first tick can come in under a second.
        gId = gid;
        qId = qid;
        showtime = time;
        bShowTime = true;
    }

    void ShowTime(int time)
    {
        string tip = "";
        tip = "(" + Helper.GetTimeShow(time) + ")";
        tip = MyColor.GetColor(tip, EMyColor.Green);
        labTypeLvName.text = questName + tip;
    }

    void FixedUpdate()
    {
        if (bShowTime)
        {
            // Inside FixedUpdate, Time.deltaTime returns the fixed step.
            updatetime -= Time.deltaTime;
            if (updatetime < 0.01f)
            {
                updatetime = 1.0f;
                showtime--;
                if (QuestManager.Instance.GetQuestByID(qId, gId) != null)
                {
                    QuestManager.Instance.GetQuestByID(qId, gId).m_nTimeRemain = (ulong)showtime;
                }
                ShowTime(showtime);
            }
            // The check follows the tick, so with one second left the title shows 0 before the
            // countdown stops.
            if (showtime <= 0)
            {
                bShowTime = false;
            }
        }
    }

    void OnPress(bool isPressed)
    {

    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

}
