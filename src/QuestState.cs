/// <summary>The state of a quest a story movie plays for: accepting it when the talk ends, or claiming its reward.</summary>
public enum QuestState
{
    None = 0,
    CanAccept = 1,
    Completed = 2,
}
