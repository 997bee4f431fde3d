using System;

/// <summary>
/// Marks a wire field. index orders the fields of one class (base class fields come first);
/// size fixes the length of a string or an array; countOf names the array this field counts.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class MemberAttribute : Attribute
{
    public int index;
    public int size;
    public string countOf;

    public MemberAttribute(int index)
    {
        this.index = index;
    }

    public MemberAttribute(int index, int size)
    {
        this.index = index;
        this.size = size;
    }

    public MemberAttribute(int index, string countOf)
    {
        this.index = index;
        this.countOf = countOf;
    }
}
