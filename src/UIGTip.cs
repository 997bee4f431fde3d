/*
 * Declares an empty window type that inherits all behaviour from UIWindow.
 */
using UnityEngine;

public class UIGTip : UIWindow {
}
