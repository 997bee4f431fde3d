/// <summary>
/// The sections of a player's packed data (MSGS2C_MELEE_FIRSTPLAYER_DATA): each is its id (uint), its
/// length (uint) and its bytes; the id 1000 ends the list.
/// </summary>
public enum ECBINARYDATAWITHCLIENT
{
    ECB_BASEPROPERTY = 1,
    ECB_EQUIPMENT = 2,
    ECB_BATTLEPROPERTY = 3,
    ECB_EQUIPMENTSNAPSHOT = 4,
    ECB_END = 1000,
}
