/// <summary>One psychic slot of a seal as the player has it: the goods template in it (0 when empty) and the slot's level.</summary>
public class EquipPsychic
{
    public uint nPsychicGoodsID;
    public uint nLevel;
}
