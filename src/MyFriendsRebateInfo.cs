using System;

/// <summary>
/// The rebate of an invited friend's recharge: its id, the friend, the gems; state 0 to claim, 1
/// claimed. Those to claim sort first.
/// </summary>
public class MyFriendsRebateInfo : IComparable<MyFriendsRebateInfo>
{
    [Member(0)]
    public int seqid;
    [Member(1)]
    public int state;
    [Member(2, EnumDef.RoleNameMaxSize + 1)]
    public string szName;
    [Member(3)]
    public int nGem;

    public int CompareTo(MyFriendsRebateInfo other)
    {
        return (state == 0 ? 0 : 1).CompareTo(other.state == 0 ? 0 : 1);
    }
}
