using UnityEngine;

/// <summary>A window's background, enabled once the map's scene is there (its art is not in the build).</summary>
public class UIBG : MonoBehaviour
{
}
