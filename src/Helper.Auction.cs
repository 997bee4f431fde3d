using UnityEngine;

/// <summary>The texts of the auction, the red packets and the bounty quests.</summary>
public partial class Helper
{
    /// <summary>A listing's time left: "5h 20m", or "20m" under an hour.</summary>
    public static string GetAuctionTimeShow(int seconds)
    {
        DataManager data = UnitySingleton<DataManager>.Instance;
        int hours = seconds / 3600, minutes = seconds % 3600 / 60;
        return hours > 0 ? data.Format(9160020, hours, minutes) : data.Format(9160021, Mathf.Max(1, minutes));
    }

    /// <summary>How long ago a server second was: minutes, hours or days.</summary>
    public static string GetLastTime(uint time)
    {
        DataManager data = UnitySingleton<DataManager>.Instance;
        long ago = System.Math.Max(0, (long)Global.ServerTimeForSecond - time);
        if (ago < 3600)
            return data.Format(9160022, System.Math.Max(1, ago / 60));
        if (ago < 86400)
            return data.Format(9160023, ago / 3600);
        return data.Format(9160024, ago / 86400);
    }

    public static string GetNumShowString(long num, int decimals)
    {
        return num < 0 ? "-" + GetNumShowString((ulong)(-num), decimals) : GetNumShowString((ulong)num, decimals);
    }

    /// <summary>The grade's sprite.</summary>
    public static string GetScoreIcon(EScore score)
    {
        return "score_" + score.ToString().ToLower();
    }

    /// <summary>True when the text holds a word of the blocked words (string 9160030, one a line).</summary>
    public bool CheckWords(string text)
    {
        foreach (string word in UnitySingleton<DataManager>.Instance.GetString(9160030).Split('\n'))
            if (word.Trim().Length > 0 && text.Contains(word.Trim()))
                return true;
        return false;
    }
}

/// <summary>A grade of a bounty.</summary>
public enum EScore
{
    B,
    A,
    S,
}
