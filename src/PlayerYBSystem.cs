using System.Collections.Generic;

/// <summary>The player's hero house (Player.myPlayerYBSystem): the heroes owned, the camp and the hero achievements.</summary>
public class PlayerYBSystem
{
    /// <summary>The heroes owned, by hero id.</summary>
    public Dictionary<int, YBHeroClientData> dicYBHeros = new Dictionary<int, YBHeroClientData>();
    /// <summary>The camp's level (its levels count from 1) and its experience toward the next.</summary>
    public int cmapLv = 1;
    public ulong cmapExp;
    /// <summary>Hero achievement states by task id: 0 not reached, 1 reward to claim, 2 claimed.</summary>
    public Dictionary<int, int> achieveStates = new Dictionary<int, int>();

    /// <summary>The entry of a hero, made when the hero is first given a level.</summary>
    public YBHeroClientData GetHero(int heroID, bool make)
    {
        YBHeroClientData hero;
        if (!dicYBHeros.TryGetValue(heroID, out hero) && make)
            dicYBHeros[heroID] = hero = new YBHeroClientData { heroID = heroID };
        return hero;
    }
}
