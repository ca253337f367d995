using System.Collections;
using UnityEngine;

public class RapidFire : MonoBehaviour
{
    /// <summary>
    /// True while the rapid-fire routine is firing; IsAnyActive reads it with slow-mo's.
    /// </summary>
    public bool Active { get; private set; }

    [SerializeField] private float timeBetweenShots = 0.1f;

    private void Start()
    {
        Active = false;
    }

    public void Activate()
    {
        Active = true;
        StartCoroutine(FireRoutine());
    }

    /// <summary>
    /// Fires one shot every timeBetweenShots until the floor runs out of bullets or the level ends.
    /// </summary>
    private IEnumerator FireRoutine()
    {
        while (Core.BulletManager.IsBulletsLeft && Core.GameFlow.IsGameRunning)
        {
            Core.PlayerInput.RegisterTap();
            yield return new WaitForSeconds(timeBetweenShots);
        }
        Active = false;
    }
}
