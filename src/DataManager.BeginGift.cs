/*
 * Reads the opening gift's settings held in beginGiftConfig: the list of day entries, the entry
 * for one day, and the model info.
 */
using System.Collections.Generic;

/// <summary>The opening gift's lookups in XMLBeginGift (data/config/XMLBeginGift.xml).</summary>
public partial class DataManager
{
    public List<BGiftDayInfo> GetBeginGift()
    {
        return beginGiftConfig.DayInfoList;
    }

    public BGiftDayInfo GetBeginGiftInfo(int day)
    {
        // Find returns the first entry whose DayID equals day, or the type's default when no day
        // matches.
        return beginGiftConfig.DayInfoList.Find(d => d.DayID == day);
    }

    public BeginGiftModelInFo GetBeginGiftModel()
    {
        return beginGiftConfig.ModelInfo;
    }
}
