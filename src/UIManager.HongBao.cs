/// <summary>The message box with a text of the string table and no answer (the red packet's send panel).</summary>
public partial class UIManager
{
    public void ShowMyMessageTip(MessageTipType tipType, int stringID)
    {
        ShowMyMessageTip(tipType, stringID, MessageDisposType.NULL);
    }
}
