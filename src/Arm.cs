using UnityEngine;

/// <summary>
/// One of a character's arms: the item in its hand and the IK target that the hand reaches for.
/// </summary>
public class Arm : MonoBehaviour
{
    public Item item;
    public Transform ik;
}
