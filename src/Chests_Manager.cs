/*
 * Sets the start-screen chest to a shaking animation with the ready marker shown when
 * Chests.LevelUnlock reports the next chest ready, and to a still animation with the marker hidden
 * otherwise. It also exposes the chest price set in the Inspector.
 */
using UnityEngine;

public class Chests_Manager : MonoBehaviour
{
    public void SetStartScreenChestAnim()
    {
        if (Chests.LevelUnlock.IsReadyToUnlock())
        {
            startScreenReadyObj.SetActive(true);
            startScreenChestAnimation.clip = chestShakeAnimClip;
            startScreenChestAnimation.Play();
        }
        else
        {
            startScreenReadyObj.SetActive(false);
            startScreenChestAnimation.clip = chestStillAnimClip;
            startScreenChestAnimation.Play();
        }
    }

    public int ChestPrice
    {
        get
        {
            return _chestPrice;
        }
    }

    [SerializeField]
    private int _chestPrice;

    [SerializeField]
    private AnimationClip chestShakeAnimClip;

    [SerializeField]
    private AnimationClip chestStillAnimClip;

    [SerializeField]
    private Animation startScreenChestAnimation;

    [SerializeField]
    private GameObject startScreenReadyObj;
}
