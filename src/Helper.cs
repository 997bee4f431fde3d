using System;
using UnityEngine;

/// <summary>
/// Shared helpers of the screens: number and time text, quality frames, head icons, components.
/// Static members are called as Helper.X; the instance ones through MySingleton&lt;Helper&gt;.
/// </summary>
public partial class Helper
{
    public static Helper Instance
    {
        get { return MySingleton<Helper>.Instance; }
    }

    /// <summary>A coordinate to a grid index: the whole part, rounded down.</summary>
    public static int DoubleToInt(double value)
    {
        return (int)Math.Floor(value + 1e-6);
    }

    /// <summary>The facing of a direction in degrees (0 along +z, 90 along +x) as a vector.</summary>
    public static Vector3 GetDir(float degrees)
    {
        float rad = degrees * Mathf.Deg2Rad;
        return new Vector3(Mathf.Sin(rad), 0f, Mathf.Cos(rad));
    }

    /// <summary>The fight power a property adds: its value, one point each.</summary>
    public float GetFightPower(int occType, int propType, int value, bool isPercent)
    {
        return value;
    }

    /// <summary>Seconds as "hh:mm:ss" (or "mm:ss" under an hour); 0 or less gives "00:00".</summary>
    public static string GetTimeShow(int seconds)
    {
        if (seconds <= 0)
            return "00:00";
        int h = seconds / 3600;
        int m = seconds % 3600 / 60;
        int s = seconds % 60;
        return h > 0 ? string.Format("{0:D2}:{1:D2}:{2:D2}", h, m, s) : string.Format("{0:D2}:{1:D2}", m, s);
    }

    /// <summary>Seconds as "hh:mm:ss", hours always shown; 0 or less gives "00:00:00".</summary>
    public static string TimeToString(int seconds)
    {
        if (seconds < 0)
            seconds = 0;
        return string.Format("{0:D2}:{1:D2}:{2:D2}", seconds / 3600, seconds % 3600 / 60, seconds % 60);
    }

    /// <summary>
    /// A number shortened with a unit: below 10000 as it is; then in "w" (ten thousands) and "y"
    /// (hundred millions) with up to `decimals` decimals, trailing zeros dropped. 25000 gives "2.5w".
    /// </summary>
    public static string GetNumShowString(ulong num, int decimals)
    {
        if (num < 10000)
            return num.ToString();
        double value;
        string unit;
        if (num < 100000000)
        {
            value = num / 10000.0;
            unit = "w";
        }
        else
        {
            value = num / 100000000.0;
            unit = "y";
        }
        double factor = Math.Pow(10, Math.Max(0, decimals));
        value = Math.Floor(value * factor) / factor;
        return value.ToString("0." + new string('#', Math.Max(0, decimals))).TrimEnd('.') + unit;
    }

    /// <summary>The quality frame sprite of goods quality 1 to 7 ("quality_1" ...); 0 or less hides the frame.</summary>
    public static void SetGoodQualityName(UISprite spr, int quality)
    {
        if (spr == null)
            return;
        spr.enabled = quality > 0;
        spr.spriteName = quality > 0 ? "quality_" + quality : string.Empty;
    }

    public static void SetPetQualityName(UISprite spr, int quality)
    {
        SetGoodQualityName(spr, quality);
    }

    /// <summary>The component of the object, added when it has none.</summary>
    public static T TryGetComponent<T>(GameObject go) where T : Component
    {
        if (go == null)
            return null;
        T c = go.GetComponent<T>();
        if (c == null)
            c = go.AddComponent<T>();
        return c;
    }

    /// <summary>The server's clock as a UTC time.</summary>
    public static DateTime GetServerUTCTime()
    {
        return GetServerUTCTime((long)Global.ServerTime);
    }

    /// <summary>The text in NGUI's colour code.</summary>
    public static string SetColor(string text, string colorCode)
    {
        return "[" + colorCode + "]" + text + "[-]";
    }

    /// <summary>A UTC time from server milliseconds.</summary>
    public static DateTime GetServerUTCTime(long milliseconds)
    {
        return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(milliseconds);
    }

    /// <summary>A UTC time from server seconds.</summary>
    public static DateTime GetUTCTime(ulong seconds)
    {
        return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(seconds);
    }

    /// <summary>Head icon of an occupation at its awakening stage: "head_{occ}" and, from stage 1, "head_{occ}_{stage}".</summary>
    public static string GetHeadIcon(byte occupation, int occStage)
    {
        return occStage > 0 ? "head_" + occupation + "_" + occStage : "head_" + occupation;
    }

    /// <summary>Levels past the cap (SupremeLevel) count again from 1 as supreme levels.</summary>
    public const int SupremeLevel = 370;

    public static int SupremeLvNum(int level)
    {
        return level > SupremeLevel ? level - SupremeLevel : level;
    }

    /// <summary>The level as shown with its prefix: "Lv." and the (supreme) level number.</summary>
    public static string SupremeLvDaiLv(uint level)
    {
        return "Lv." + SupremeLvNum((int)level);
    }

    /// <summary>Seconds left as text: "d天hh:mm:ss" from a day on, else "hh:mm:ss"; type 2 always shows hours.</summary>
    public string SetLastTimeShow(int seconds, int type = 1)
    {
        if (seconds < 0)
            seconds = 0;
        int d = seconds / 86400;
        string hms = TimeToString(seconds % 86400);
        if (d > 0)
            return d + UnitySingleton<DataManager>.Instance.GetString(StringID.Day) + hms;
        return type == 2 ? hms : GetTimeShow(seconds);
    }

    public string SetLastTimeShow(float seconds)
    {
        return SetLastTimeShow((int)seconds);
    }

    /// <summary>A time left as hours and minutes, after its days for type 1.</summary>
    public string SetDayTimeShow(uint seconds, int type)
    {
        string hm = IntToString((int)(seconds % 86400 / 3600), 2) + ":" + IntToString((int)(seconds % 3600 / 60), 2);
        if (type == 1 && seconds >= 86400)
            return seconds / 86400 + UnitySingleton<DataManager>.Instance.GetString(StringID.Day) + hm;
        return IntToString((int)(seconds / 3600), 2) + ":" + IntToString((int)(seconds % 3600 / 60), 2);
    }

    /// <summary>The number with leading zeros to the given width.</summary>
    public static string IntToString(int value, int width)
    {
        return value.ToString().PadLeft(width, '0');
    }

    /// <summary>The PK-mode icon of the top-left PK button.</summary>
    public string _GetPKIcon(byte attackModel)
    {
        return "pk_" + attackModel;
    }
}

/// <summary>Colours of NGUI's text encoding: [rrggbb]text[-].</summary>
public static partial class MyColor
{
    public static string GetColor(EMyColor color)
    {
        return GetColorCode(color);
    }

    public static string GetColorCode(EMyColor color)
    {
        switch (color)
        {
            case EMyColor.MC_WHITE:
            case EMyColor.White: return "ffffff";
            case EMyColor.MC_GREEN:
            case EMyColor.Green: return "00ff00";
            case EMyColor.MC_BLUE:
            case EMyColor.Blue: return "00a2ff";
            case EMyColor.MC_PURPLE: return "d200ff";
            case EMyColor.MC_GOLD: return "ff9600";
            case EMyColor.MC_PINK: return "ff5ac8";
            case EMyColor.MC_YELLOW:
            case EMyColor.Yellow: return "ffff00";
            case EMyColor.Red: return "ff0000";
            case EMyColor.GRAY: return "8c8c8c";
            case EMyColor.DarkGold: return "c8a000";
        }
        return "ffffff";
    }

    /// <summary>The text wrapped in the colour's code.</summary>
    public static string GetColor(this string text, EMyColor color)
    {
        return "[" + GetColorCode(color) + "]" + text + "[-]";
    }

    /// <summary>The text wrapped in the colour's code (as GetColor).</summary>
    public static string SetColor(string text, EMyColor color)
    {
        return GetColor(text, color);
    }

    /// <summary>A string-table text wrapped in the colour's code.</summary>
    public static string GetColor(int stringID, EMyColor color)
    {
        return GetColor(UnitySingleton<DataManager>.Instance.GetString(stringID), color);
    }

    public static Color GetUnityColor(EMyColor color)
    {
        string c = GetColorCode(color);
        return new Color(Convert.ToInt32(c.Substring(0, 2), 16) / 255f, Convert.ToInt32(c.Substring(2, 2), 16) / 255f, Convert.ToInt32(c.Substring(4, 2), 16) / 255f);
    }
}

/// <summary>The server's clock (set by MSGS2C_MAINPLAYER_INFO and run on by the frame clock) and other shared state.</summary>
public static class Global
{
    public static CreateType MainCreateType;
    static ulong serverTimeBase;
    static float serverTimeAt;

    /// <summary>Server time in milliseconds since 1970 (UTC).</summary>
    public static ulong ServerTime
    {
        get { return serverTimeBase + (ulong)Math.Max(0.0, (Time.time - serverTimeAt) * 1000.0); }
        set
        {
            serverTimeBase = value;
            serverTimeAt = Time.time;
        }
    }

    /// <summary>Server time in seconds.</summary>
    public static uint ServerTimeForSecond
    {
        get { return (uint)(ServerTime / 1000); }
    }

    /// <summary>Seconds the current room has left.</summary>
    public static int LifeTime = 0;
    /// <summary>Talks waiting for the story movie (UIManager.AddTalkMovie queues them, UITalkMovie plays them).</summary>
    public static System.Collections.Generic.Queue<System.Collections.Generic.List<TalkChat>> talkMovieList = new System.Collections.Generic.Queue<System.Collections.Generic.List<TalkChat>>();
}

/// <summary>Which logs are on.</summary>
public static class LOG
{
    public static bool Log = true;
    public static bool LogError = true;
}

/// <summary>Platform settings of the build.</summary>
public static class BaseData
{
    /// <summary>0 for none; the SDK buttons check 2 (cafe), 3 (iOS) and 4 (Android).</summary>
    public static int SDKPlatform = 0;
    /// <summary>The recharge channel of this platform: the reType of RechargeConfig's channels.</summary>
    public static int PlatformRechargeType = 0;
}

public static class AppLocalization
{
    public static string Localization = "0";
}

/// <summary>The platform SDK; there is none here, so its calls do nothing.</summary>
public static class SDKManager
{
    public class SDK
    {
        public void TryCallFunction(string name, string arg)
        {
        }

        public void sdkOpenCloseWindow(string arg)
        {
        }

        public void OpenWebView(string url)
        {
        }
    }

    /// <summary>The platform account logged in with: none here.</summary>
    public class LoginAcc
    {
        public bool isGuestAcc;
    }

    public static LoginAcc CurLoginAcc;

    public static SDK sdk = new SDK();

    public static void CafeOpen()
    {
    }

    public static void EventRecharge()
    {
    }

    public static void OpenIosWeb(string url)
    {
    }
}

/// <summary>Choices the player made on this device ("do not ask again"), per key; -1 when not set.</summary>
public static class LocalSetting
{
    public static int GetOnlineSetting(string key)
    {
        return PlayerPrefs.GetInt("online_" + key, -1);
    }

    public static void SetOnlineSetting(string key, int value)
    {
        PlayerPrefs.SetInt("online_" + key, value);
    }
}

public static class OtherSetting
{
    /// <summary>Red packets a player can grab in a day.</summary>
    public static int MaxHongBao = 10;
}

/// <summary>Occupation names and icons.</summary>
public static class Occupation
{
    /// <summary>The occupation's name from the string table (OccNameBase + occupation, or its awakened name from OccStageNameBase).</summary>
    public static string GetOccName(byte occupation, int occStage)
    {
        DataManager dm = UnitySingleton<DataManager>.Instance;
        if (occStage > 0)
        {
            string awakened = dm.GetString(StringID.OccStageNameBase + occupation * 10 + occStage);
            if (!string.IsNullOrEmpty(awakened))
                return awakened;
        }
        return dm.GetString(StringID.OccNameBase + occupation);
    }

    /// <summary>The base class of an occupation: 1 to 3 are the base classes, and each advanced
    /// occupation n counts as ((n - 1) % 3) + 1; 0 stays 0.</summary>
    public static int GetOccupationType(byte occupation)
    {
        return occupation == 0 ? 0 : (occupation - 1) % 3 + 1;
    }

    public static string GetIcon(byte occupation)
    {
        return "occ_" + occupation;
    }
}

/// <summary>String-table ids the frame itself shows.</summary>
public static class StringID
{
    /// <summary>"{0} is not enough".</summary>
    public const int GoodsNotEnough = 100100;
    /// <summary>"d" after a number of days.</summary>
    public const int Day = 100101;
    /// <summary>Occupation names: 100110 + occupation.</summary>
    public const int OccNameBase = 100110;
    /// <summary>Awakened occupation names: 100200 + occupation * 10 + stage.</summary>
    public const int OccStageNameBase = 100200;
    /// <summary>Goods type names: 100300 + GOODS_TYPE.</summary>
    public const int GoodsTypeBase = 100300;
    /// <summary>Goods property names: 100400 + EGOODS_ADDON_PRO.</summary>
    public const int PropertyBase = 100400;
    /// <summary>"Level {0}".</summary>
    public const int GoodsLevel = 100500;
    /// <summary>"Quality: {0}".</summary>
    public const int GoodsQuality = 100501;
    /// <summary>"Opens at level {0}: {1}".</summary>
    public const int FunctionLocked = 100502;
    /// <summary>"Bound".</summary>
    public const int GoodsBind = 100503;
    /// <summary>Quest type names: 100600 + EQuestType.</summary>
    public const int QuestTypeBase = 100600;
    /// <summary>"Count: {0}".</summary>
    public const int GoodsCount = 100504;
}
