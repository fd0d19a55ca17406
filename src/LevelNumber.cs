/*
 * Gives a menu pillar its level number, 1 to 5 in the menu.
 */
using UnityEngine;

public class LevelNumber : MonoBehaviour
{
	public int levelnumber;
}
