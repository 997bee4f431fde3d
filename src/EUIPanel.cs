/// <summary>Function ids of panels (DataManager.FunctionCanUse).</summary>
public enum EUIPanel
{
    EUIPanel_GiftNewArea = 88,
}
