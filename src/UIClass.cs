/*
 * Pairs a panel's UIType with its instantiated object for UIManager's stack.
 */
using UnityEngine;

public class UIClass
{
	public UIType type;

	public GameObject obj;
}
