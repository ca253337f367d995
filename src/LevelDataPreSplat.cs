/*
 * Asset holding a list of integers for pre-splatted spaces; the filled count is the list's length
 * and the empty count is 18 minus that length.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu(fileName = "LevelData/PreSplat")]
public class LevelDataPreSplat : ScriptableObject
{
    [SerializeField]
    private List<int> preSplats = new List<int>();

    public List<int> PreSplatList { get { return preSplats; } }
    public int NumberOfFilledSpaces { get { return preSplats.Count; } }
    public int EmptySpaces { get { return 18 - NumberOfFilledSpaces; } }
}
