/*
 * Finds the three chest components in the scene on Awake and exposes them as statics, so the chest
 * classes reach each other through Chests.LevelUnlock, Chests.Manager and Chests.Opening.
 */
using UnityEngine;

public class Chests : MonoBehaviour
{
    public static Chests_LevelUnlocks LevelUnlock;
    public static Chests_Manager Manager;
    public static Chests_Opening Opening;

    private void Awake()
    {
        LevelUnlock = (Chests_LevelUnlocks)FindObjectOfType(typeof(Chests_LevelUnlocks));
        Manager = (Chests_Manager)FindObjectOfType(typeof(Chests_Manager));
        Opening = (Chests_Opening)FindObjectOfType(typeof(Chests_Opening));
    }
}
