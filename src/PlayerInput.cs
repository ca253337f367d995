/*
 * Passes taps on to the paint gun only between StartFiring and StopFiring; canFire starts false,
 * so taps before StartFiring do nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PlayerInput : MonoBehaviour
{
    [SerializeField]
    private EventSystem eventSystem;        

    private bool canFire;

    // Use this for initialization
    void Start()
    {
        canFire = false;
    }

    public void RegisterTap()
    {
        if (canFire)
            Core.PaintGun.FireGun();
    }

    public void StartFiring()
    {
        canFire = true;
    }

    public void StopFiring()
    {
        canFire = false;
    }
}
