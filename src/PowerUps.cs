/*
 * Gives static access to the power-up manager and the rapid-fire and slow-mo components, filled in
 * Awake by finding one of each in the scene.
 */
using UnityEngine;

public class PowerUps : MonoBehaviour
{
    public static PowerUpsManager PowerUpsManager;
    public static RapidFire RapidFire;
    public static SlowMo SlowMo;

    private void Awake()
    {
        PowerUpsManager = (PowerUpsManager)FindObjectOfType(typeof(PowerUpsManager));
        RapidFire = (RapidFire)FindObjectOfType(typeof(RapidFire));
        SlowMo = (SlowMo)FindObjectOfType(typeof(SlowMo));        
    }
}
