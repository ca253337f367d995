/*
 * Fires paint at the front cylinder section and plays the hit feedback. FireGun does anything only
 * while the load object is shown. Each shot records stats, spawns the launch effect and briefly
 * blinks the load object; then, after timeBetweenAnimStartAndHit seconds, it splats whichever
 * section is at the front. DoGoodHit and DoBadHitBounce play camera clips, and a bad hit also
 * shows a bouncing ball for two seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PaintGun : MonoBehaviour 
{
    [SerializeField]
    private GameObject paintGunLaunchPrefab;
    [SerializeField]
    private GameObject paintGunLoadObject;
    [SerializeField]
    private GameObject paintBallBounceObj;
    [SerializeField]
    private Animation paintBallBounceAnim;
    [SerializeField]
    private float timeBetweenAnimStartAndHit;
    [SerializeField]
    private AnimationClip cameraGoodHit;
    [SerializeField]
    private AnimationClip cameraBadHit;
    [SerializeField]
    private Animation cameraAmimation;

    /// <summary>
    /// Mirrors whether the load object is shown, and gates both firing and the reload blink.
    /// </summary>
    private bool _isOn;

	// Use this for initialization
	void Start () 
    {
        _isOn = false;
        paintGunLoadObject.SetActive(_isOn);
        paintBallBounceObj.SetActive(false);
	}

    public void ShowLoadObject(bool isOn)
    {
        _isOn = isOn;
        paintGunLoadObject.SetActive(isOn);
    }

    public void FireGun()
    {
        if (_isOn)
        {

            Core.TutorialManager.StopShowingTutorial();
            Core.BulletManager.ShootBullet();
            Core.PlayerStats.AddPaintFired();
            AudioManager.PaintSplat.PlayFire();
            if (PowerUps.SlowMo.Active)
            {
                // A shot fired during slow motion calls SpeedUp on it.
                PowerUps.SlowMo.SpeedUp();
            }
            GameObject paintGunPaintGO = Core.Pooling.Spawn(paintGunLaunchPrefab);
            // Each launch effect is placed at this fixed point.
            paintGunPaintGO.transform.position = new Vector3(0, 0, -2.85f);
            StartCoroutine(LoadRoutine());
            StartCoroutine(TravelTimeRoutine());
        }
       
    }

    private IEnumerator TravelTimeRoutine()
    {

        yield return new WaitForSeconds(timeBetweenAnimStartAndHit);

        // The front section is looked up when the wait ends, not when the gun fired.
        Core.CylinderManager.FrontSection().DoPlaintSplat();

    }

    private IEnumerator LoadRoutine()
    {
        if (_isOn)
        {
            paintGunLoadObject.SetActive(false);
        }
        
        yield return new WaitForSeconds(0.05f);
        // Checked again after the wait, so a ShowLoadObject(false) during those 0.05 seconds keeps
        // the object hidden.
        if (_isOn)
        {
            paintGunLoadObject.SetActive(true);
        }
       
    }

    public void DoGoodHit()
    {
        cameraAmimation.clip = cameraGoodHit;
        cameraAmimation.Play();
    }

    public void DoBadHitBounce()
    {
        cameraAmimation.clip = cameraBadHit;
        cameraAmimation.Play();
        paintBallBounceObj.SetActive(true);
        paintBallBounceAnim.Play();
        StartCoroutine(TurnOffBallRoutine());
    }

    private IEnumerator TurnOffBallRoutine()
    {
        yield return new WaitForSeconds(2f);
        // Each bounce starts its own timer, so an earlier timer can hide the ball during a later
        // bounce.
        paintBallBounceObj.SetActive(false);
    }
}
