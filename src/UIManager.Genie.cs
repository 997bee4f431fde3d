/*
 * Opens the help window, fills its title from a string ID, and fills its content from the given
 * text with each literal backslash-n turned into a line break.
 */
using UnityEngine;

public partial class UIManager
{
    /// <summary>The help window with a text already looked up.</summary>
    public void ShowHelp(string text, int titleID, NGUIText.Alignment alignment = NGUIText.Alignment.Left)
    {
        GameObject go = Open(UI_ID_NAME.UIHelp);
        if (go == null)
            return;
        go.transform.Find("Lab_Title").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(titleID);
        go.transform.Find("Lab_Content").GetComponent<UILabel>().text = text.Replace("\\n", "\n");
    }
}
