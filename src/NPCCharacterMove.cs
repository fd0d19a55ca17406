using UnityEngine;

// Marks the NPC that FloorMovement carries.
public class NPCCharacterMove : MonoBehaviour
{
}
