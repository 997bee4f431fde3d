/*
 * Arena rule panel whose Show and click handler do nothing.
 */
using UnityEngine;

public class UIArena_Rule : MonoBehaviour
{
    public void Show(int type, int rank)
    {
    }

    public void _OnClick(string name)
    {
    }
}
