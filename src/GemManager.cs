/*
 * Keeps the player's gem total and the gem objects spawned into the level. Spawned gems are
 * tracked in gemList so that Reset can return each one to the pool. The total changes through
 * collect, award, set and spend, and the counter text either jumps to the new value or counts
 * toward it over about half a second. CalculateGemsToPlace randomly picks free positions, out of
 * 18, for new gems: at most three, and never more than the level data's empty spaces.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GemManager : MonoBehaviour 
{
    [SerializeField]
    private GameObject gemPrefab;
    [SerializeField]
    private Text gemCounterText;
    /// <summary>
    /// Objects spawned by SpawnGem and not yet returned. The list is created in Start, which has to
    /// run before Reset or SpawnGem.
    /// </summary>
    private List<GameObject> gemList;

    public int Gems { get; private set; }

	// Use this for initialization
	void Start () 
    {
        gemList = new List<GameObject>();
	}

    public void Reset()
    {
        for (int i = gemList.Count - 1; i >= 0; i--)
        {
            Core.Pooling.Despawn(gemList[i]);
        }
        gemList.Clear();
    }

    public GameObject SpawnGem()
    {
        GameObject gemObj = Core.Pooling.Spawn(gemPrefab);
        gemList.Add(gemObj);
        return gemObj;
    }

    public void CollectGem(GameObject gemObj)
    {
        // Adds exactly one gem and sets the text at once, without the count animation.
        Gems++;
        UpdateUI();
    }

    public void AwardGems(int value)
    {
        int previousGems = Gems;
        Gems += value;
        UpdateUI(previousGems);
    }

    public void SetGems(int value)
    {
        Gems = value;
        UpdateUI();
    }

    public void SpendGems(int amount)
    {
        int previousGems = Gems;
        // Subtracts without any check, so callers must not spend more than Gems holds.
        Gems -= amount;
        UpdateUI(previousGems);
    }

    public void UpdateUI()
    {
        gemCounterText.text = Gems.ToString();
    }

    public void UpdateUI(int previousGems)
    {
        StartCoroutine(UpdateUICountUpDown(previousGems));
    }

    private IEnumerator UpdateUICountUpDown(int previousGems)
    {
        float i = 0;
        while (i < 1)
        {
            // Doubling deltaTime makes the count take about 0.5 seconds, and Lerp clamps i above
            // 1, so the last frame shows the exact total. For example, going from 10 to 20, the
            // text reads 15 at i = 0.5.
            i += Time.deltaTime * 2;
            int gemsToShowThisFrame = Mathf.RoundToInt(Mathf.Lerp(previousGems, Gems, i));
            gemCounterText.text = gemsToShowThisFrame.ToString();
            yield return null;
        }
    }

    public List<int> CalculateGemsToPlace(LevelDataPreSplat preSplats)
    {
        List<int> gemList = new List<int>();
        // Floor 0 gets no gems, floor 1 at most one, floor 2 at most two, and floor 3 or higher at
        // most three.
        int gemCountCap = Mathf.Min(Levels.Manager.CurrentFloor, 3);

        if (gemCountCap == 0)
        {
            return gemList;
        }

        // Integer Random.Range excludes its maximum, so this rolls from 1 up to the cap inclusive.
        int rndNumber = Random.Range(1, gemCountCap + 1);

        // is there room on the face?
        if (rndNumber > preSplats.EmptySpaces)
        {
            // For example, a roll of 3 with only 2 empty spaces becomes 2.
            rndNumber = preSplats.EmptySpaces;
        }

        List<int> positionsCouldGoTo = new List<int>();

        // build a list of places a gem could possibly go
        for (int i = 0; i < 18; i++)
        {
            // Positions 0 to 17 that already hold a pre-splat are left out.
            if (!preSplats.PreSplatList.Contains(i))
            {
                positionsCouldGoTo.Add(i);
            }
        }

        // shuffle positions array
        int n = positionsCouldGoTo.Count;
        // Fisher–Yates shuffle: each pass swaps slot n with a random slot from 0 to n, so every
        // ordering is equally likely.
        while (n > 1)
        {
            n--;
            int k = Random.Range(0, n + 1);
            int place = positionsCouldGoTo[k];
            positionsCouldGoTo[k] = positionsCouldGoTo[n];
            positionsCouldGoTo[n] = place;
        }

        for (int i = 0; i < rndNumber; i++)
        {
            // Taking the first entries of the shuffled list gives distinct random positions.
            gemList.Add(positionsCouldGoTo[i]);
        }

        return gemList;
    }
}
