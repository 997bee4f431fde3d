/// <summary>Function ids of panels reached from the platform's member center.</summary>
public enum PanelFunctionDefine
{
    MemberCenter = 87,
}
