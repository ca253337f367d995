/*
 * Runs the slow-motion power-up by easing Time.timeScale down to slowMoTimescale and back to 1,
 * keeping the music speed in step and playing an overlay timeline for each change. Activate and
 * SpeedUp each stop any running coroutine on this component before starting their own, so only one
 * easing runs at a time. Cancel adds one slow-mo back to the count, then speeds up.
 */
using System.Collections;
using UnityEngine.Playables;
using UnityEngine;
using UnityEngine.Timeline;

public class SlowMo : MonoBehaviour
{
    public bool Active { get; private set; }

    [SerializeField] private float slowMoTimescale;
    [SerializeField] private PlayableDirector slowMoFxPlayableDirector;
    [SerializeField] private float pauseBeforeSlowdown = 0.25f;
    [SerializeField] private float timeToSlowDown = 1f;
    [SerializeField] private float timeToSpeedUp = 1f;
    [SerializeField] private TimelineAsset activateClip;
    [SerializeField] private TimelineAsset deactivateClip;
    [SerializeField] private GameObject btnActivatedObj;

    private void Start()
    {
        Active = false;        
    }

    public void Activate()
    {
        btnActivatedObj.SetActive(true);
        StopAllCoroutines();
        Active = true;       

        // Resetting to 1 first means activating during a speed-up starts the slowdown from normal
        // speed.
        Time.timeScale = 1f;
        AudioManager.Music.UpdateSpeed();

        AudioManager.EffectFX.PlaySlowMoFX();

        // Run PlayableDirector to show glass sheet overlay
        slowMoFxPlayableDirector.playableAsset = activateClip;
        slowMoFxPlayableDirector.Play();

        StartCoroutine(SlowDownRoutine());
    }

    public void SpeedUp()
    {
        btnActivatedObj.SetActive(false);
        StopAllCoroutines();
        
        // Run PlayableDirector to disable glass overlay
        slowMoFxPlayableDirector.playableAsset = deactivateClip;
        slowMoFxPlayableDirector.Play();

        Active = false;

        StartCoroutine(SpeedUpRoutine());
    }
    
    private IEnumerator SlowDownRoutine()
    {
        yield return new WaitForSeconds(pauseBeforeSlowdown);

        float i = 0;
        float startTimeScale = Time.timeScale;
        // Mathf.Lerp clamps i at 1, so the scale reaches slowMoTimescale exactly and the loop
        // ends. Time.deltaTime is scaled, though, so steps shrink as time slows and the easing
        // takes longer in real time than timeToSlowDown.
        while (Time.timeScale > slowMoTimescale)
        {
            i += Time.deltaTime * (1 / timeToSlowDown);
            Time.timeScale = Mathf.Lerp(startTimeScale, slowMoTimescale, i);
            AudioManager.Music.UpdateSpeed();
            yield return null;
        }
    }

    private IEnumerator SpeedUpRoutine()
    {
        float i = 0;
        // Starts from whatever scale is current, which may be partway down if the slowdown was
        // interrupted.
        float startTimeScale = Time.timeScale;
        while (Time.timeScale < 1f)
        {
            i += Time.deltaTime * (1 / timeToSpeedUp);
            Time.timeScale = Mathf.Lerp(startTimeScale, 1f, i);
            AudioManager.Music.UpdateSpeed();
            yield return null;
        }
    }

    /// <summary>
    /// Adds one slow-mo back to the count before speeding up.
    /// </summary>
    public void Cancel()
    {
        PowerUps.PowerUpsManager.AwardSlowMos(1);
        SpeedUp();
    }
}
