/// <summary>What a player model is made for (Global.MainCreateType).</summary>
public enum CreateType
{
    NormalUse,
}
