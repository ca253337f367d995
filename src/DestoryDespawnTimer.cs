/*
 * Each time the object is enabled, counts down timeToLive seconds of frame time. It then returns
 * the object to the pool if willDespawn is set, and destroys it otherwise.
 */
using System.Collections;
using UnityEngine;

public class DestoryDespawnTimer : MonoBehaviour {
    [SerializeField] private bool willDespawn;

    private float timeLeft;
    [SerializeField] private float timeToLive = 5;

    private void OnEnable() {
        timeLeft = timeToLive;
        StartCoroutine(DeathRoutine());
    }

    private IEnumerator DeathRoutine() {
        while (timeLeft > 0) {
            timeLeft -= Time.deltaTime;
            yield return null;
        }

        if (willDespawn) {
            Core.Pooling.Despawn(gameObject);
        } else {
            Destroy(gameObject);
        }

    }
}
