/// <summary>The top bar of a copy: the hero room's start countdown is asked for through its flag.</summary>
public static class UITop
{
    public static bool bHeroRoomCountDown = false;
}
