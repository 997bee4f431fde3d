/// <summary>The player's special bags (Player.GetSpecialPackageByType).</summary>
public enum PackageType
{
    PackageRideEquip = 10,
}
