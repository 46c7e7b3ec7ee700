using UnityEngine;

/// <summary>
/// A piece of dropped gold. IsChecking marks it as already being picked up.
/// </summary>
public class GoldDropController : MonoBehaviour
{
    public bool IsChecking { get; set; }
}
