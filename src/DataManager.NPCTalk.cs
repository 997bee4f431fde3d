using System.Collections.Generic;

/// <summary>The talks (data/config/XMLTalkMovie.xml) that NPC talk boxes and story movies show.</summary>
public partial class DataManager
{
    [ConfigFile("XMLTalkMovie.xml")] public XMLTalkMovie talkMovieConfig;

    public bool HasThisTalkMovie(int id)
    {
        return talkMovieConfig.talks.Exists(t => t.ID == id);
    }

    public List<TalkChat> GetTalkMovie(int id)
    {
        TalkMovie talk = talkMovieConfig.talks.Find(t => t.ID == id);
        return talk == null ? new List<TalkChat>() : talk.chats;
    }

    /// <summary>The sprite of an icon id of the talk options.</summary>
    public string GetIconName(int id)
    {
        return "Icon_" + id.ToString("D4");
    }
}
