using UnityEngine;

// Marks a floor that LevelRotation turns.
public class Rotating : MonoBehaviour
{
}
