/// <summary>What a player model is made for: the map, or a screen that shows a role.</summary>
public enum ModelSpecialType
{
    Type_Normal = 0,
    Type_UIRole = 1,
}
