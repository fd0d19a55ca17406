/*
 * Holds a single static flag, false until set, shared across scenes.
 */
using UnityEngine;

public class MainMenu_MoveCharacter : MonoBehaviour
{
	public static bool isMenuPlayerInputRestricted;
}
