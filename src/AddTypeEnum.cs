/// <summary>What a goods adds when used (the Type of its first Base property).</summary>
public enum AddTypeEnum
{
    /// <summary>Hero experience: a hero soul's Value is the experience it gives.</summary>
    AddTypeHeroExp = 30,
}
