/*
 * Fills a quest row with the type's enum name and two localized strings, then renames the
 * GameObject by numeric type, e.g. "Item_Quest_1" for QUESTTYPE_MAIN.
 */
using UnityEngine;

public class Item_Quest : MonoBehaviour {

    bool bInit = false;
    UILabel labType;
    UILabel labName;
    UILabel labDec;
    
    void Init()
    {
        if (this.bInit)
            return;
        this.bInit = true;
        this.labType = transform.FindChild("Label_Type").GetComponent<UILabel>();
        this.labName = transform.FindChild("Label_Name").GetComponent<UILabel>();
        this.labDec = transform.FindChild("Label_Dec").GetComponent<UILabel>();
    }
    public void SetData(EQuestType type,int name,int dec)
    {
        Init();
        labType.text = type.ToString();
        labName.text = DataManager.Instance.GetString(name);
        labDec.text = DataManager.Instance.GetString(dec);
        this.gameObject.name = "Item_Quest_"+(int)type;
    }

}
