using UnityEngine;

/// <summary>
/// One skill row of the awaken screen's skill list (UIToGod): its icon, name and level. Clicking it
/// picks the skill, which UIToGod takes up through isCloseCheckPro.
/// </summary>
public class Item_hsSkill : MonoBehaviour
{
    int skillID;
    UISprite sprIcon;
    UILabel labName;
    bool bInit;

    void Init()
    {
        if (bInit)
            return;
        bInit = true;
        sprIcon = transform.Find("sprIcon").GetComponent<UISprite>();
        labName = transform.Find("Lab_skill").GetComponent<UILabel>();
    }

    public void SetData(int id)
    {
        Init();
        skillID = id;
        HSSkillInfo info = UnitySingleton<DataManager>.Instance.GetHSSkillByID(id);
        if (info == null)
        {
            Hide();
            return;
        }
        sprIcon.spriteName = info.IconName;
        labName.text = info.SkillName + " Lv" + info.SkillLevel;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    void OnClick()
    {
        UIToGod.isCloseCheckPro = skillID;
    }
}
