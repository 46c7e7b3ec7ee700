using UnityEngine;

/// <summary>
/// Sits on the fight model (Store/*_Fight) with its Animator and receives the clip events that
/// GameContoller adds: "shoot" (Dwarf Throw) and "dig" (Dwarf Slam). They go to the dwarf's
/// PlayerController above the model.
/// </summary>
public class DwarfAnimationEvent : MonoBehaviour
{
    public void shoot()
    {
        GetComponentInParent<PlayerController>().doShoot();
    }

    public void dig()
    {
        GetComponentInParent<PlayerController>().playDigEffect();
    }
}
