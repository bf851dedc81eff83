using UnityEngine;

/// <summary>
/// Marks the player's ship; models mounted below it are in fitout mode.
/// </summary>
public class PlayerController : MonoBehaviour
{
}
