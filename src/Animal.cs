using UnityEngine;

/// <summary>
/// An animal of a level, the kind that a shot or a stun grenade aims at.
/// </summary>
public class Animal : MonoBehaviour
{
}
