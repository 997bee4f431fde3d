/// <summary>The monsters and NPCs of the map, among the scene's objects.</summary>
public class MonsterManager : UnitySingleton<MonsterManager>
{
    public Monster GetMonster(uint id)
    {
        return UnitySingleton<ObjectManager>.Instance.GetObject<Monster>(id);
    }
}
