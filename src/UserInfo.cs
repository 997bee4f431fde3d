/// <summary>The logged-on character as the story movie names the player.</summary>
public class UserInfo
{
    public string CharName = string.Empty;
}
