using UnityEngine;

/// <summary>
/// A gold hall on the map. IsDigging is a player's claim on it, so no other dwarf takes it.
/// </summary>
public class GoldHallController : MonoBehaviour
{
    public bool IsDigging { get; set; }
}
