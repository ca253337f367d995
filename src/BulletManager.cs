/*
 * Keeps the on-screen bullet counter for a level: a row of pooled Bullet objects in activeBullets
 * and the number still unfired in BulletsRemaining. NewLevel sets the count and starts a coroutine
 * that reuses or spawns bullets one at a time and despawns any left over. ShootBullet empties the
 * top bullet, RestoreBullets refills them, and Reset returns every bullet to the pool.
 * activeBullets is created in Start, so the other methods rely on Start having run.
 */
using System.Collections.Generic;
using UnityEngine;

public class BulletManager : MonoBehaviour
{
    public int BulletsRemaining { get; private set; }

    private void Start()
    {
        activeBullets = new List<Bullet>();
    }

    public void Reset()
    {
        BulletsRemaining = 0;
        for(int i = activeBullets.Count - 1; i >= 0; --i)
        {
            Core.Pooling.Despawn(activeBullets[i].gameObject);
        }
        activeBullets.Clear();
    }

    public void NewLevel(int bulletCount)
    {
        BulletsRemaining = bulletCount;

        if(Core.DebugSettings.OneBulletPerFloor)
        {
            BulletsRemaining = 1;
        }
        StartCoroutine(BulletAppearRoutine(BulletsRemaining));
    }

    private System.Collections.IEnumerator BulletAppearRoutine(int bulletCount)
    {
        for (int i = 0; i < bulletCount; ++i)
        {
            // Bullet i is reused if the list already holds it; otherwise it is spawned and stacked
            // at i times the gap, so the third bullet sits at 100 with the default gap of 50.
            if (activeBullets.Count < (i + 1))
            {
                Bullet activeBullet = Core.Pooling.Spawn(bulletPrefab).GetComponent<Bullet>();
                activeBullet.transform.SetParent(bulletGroup);
                activeBullet.RectTransform.localScale = Vector3.one;
                activeBullet.transform.localPosition = new Vector3(0, i * gapBetweeBullets, 0);
                activeBullets.Add(activeBullet);
                activeBullet.Setup();
            }
            else
            {
                activeBullets[i].Setup();
            }

            yield return new WaitForSeconds(0.0125f);
        }

        // Bullets left from a longer previous level go back to the pool: going from 5 to 3
        // despawns indexes 4 and 3.
        for (int j = activeBullets.Count - 1; j >= bulletCount; --j)
        {
            Core.Pooling.Despawn(activeBullets[j].gameObject);
            activeBullets.RemoveAt(j);
        }
    }

    public void ShootBullet()
    {
        // The count check skips shots while the coroutine has not yet spawned enough bullets. With
        // 3 remaining, the count drops to 2 and activeBullets[2], the last one, is emptied.
        if (BulletsRemaining > 0 && activeBullets.Count >= BulletsRemaining)
        {
            BulletsRemaining--;
            Bullet bullet = activeBullets[BulletsRemaining];
            bullet.Empty();
        }
    }

    public void RestoreBullets(int count)
    {
        // Refills upward from BulletsRemaining: with 1 remaining and count 3, indexes 1 and 2 are
        // set up. A count at or below the current value does nothing, and count must not exceed
        // activeBullets.Count.
        while (count > BulletsRemaining)
        {
            activeBullets[BulletsRemaining].Setup();
            BulletsRemaining++;
        }
    }

    private List<Bullet> activeBullets;

    public bool IsBulletsLeft
    {
        get
        {
            return BulletsRemaining > 0;
        }
    }

    [SerializeField]
    private GameObject bulletPrefab;

    [SerializeField]
    private Transform bulletGroup;

    [SerializeField]
    private float gapBetweeBullets = 50f;
}
