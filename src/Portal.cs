/*
 * Declares a portal object type that adds no members beyond BaseObject.
 */
using UnityEngine;

// 传送门
public class Portal : BaseObject
{
    public Portal() 
    {
 
    }
}
