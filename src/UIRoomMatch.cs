/*
 * Declares a window type that adds nothing to UIWindow.
 */
using UnityEngine;

public class UIRoomMatch : UIWindow
{
}
