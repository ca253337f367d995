/*
 * Spins the cylinder root about its y axis each frame using the level's rotation data. That data
 * is a speed curve sampled over sequenceTime seconds, scaled by the difficulty speed, with
 * direction changes at listed progress points. StartNewCylinder loads the data and restarts
 * spinning through StopSpinningRoutine. StopSpinning ends the loop and PauseSpin freezes it in
 * place.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpinManager : MonoBehaviour {
    private Transform activeCylinder;
    private AnimationCurve currentRotationCurve;
    private List<float> changeDirectionTimes;
    private int directionTimeIndex;
    private float sequenceTime;
    
    private bool isClockwise;
    private float lastSpeed;
    /// <summary>
    /// Fraction from 0 to 1 through the current curve sequence.
    /// </summary>
    private float rotationProgress;
    
    private float currentSpeed;
    private bool stopSpin;
    private bool pauseSpin;
    
    private bool forceDirectionChanges;

    public void Reset() {
        isClockwise = true;
        stopSpin = true;
        pauseSpin = false;
        lastSpeed = 0;
        SpeedUp();
    }

    public void SpeedUp() {
        currentSpeed = Levels.Difficulty.CalculateSpeed();
    }

    public void StartNewCylinder(Transform cylinder) {
        LevelDataRotation ld = Levels.Data.GetRotation();
        currentRotationCurve = ld.Rotation;
        changeDirectionTimes = ld.CheckRotationTimes;
        forceDirectionChanges = ld.ForceDirectionChanges;
        sequenceTime = ld.SequenceTime;

        directionTimeIndex = 0;

        activeCylinder = Core.CylinderManager.RootTransform;

        StartCoroutine(StopSpinningRoutine());
    }

    private IEnumerator SpinRoutine() {
        stopSpin = false;
        rotationProgress = 0;
        while (!stopSpin) {
            if (!pauseSpin) {
                rotationProgress += Time.deltaTime * (1 / sequenceTime);

                // loop (backup)
                if (rotationProgress > 1) {
                    // Wrapping also rewinds the direction-change index so the changes replay each
                    // cycle. With sequenceTime 4, a frame landing at 1.02 carries on at 0.02.
                    directionTimeIndex = 0;
                    rotationProgress -= 1;
                }

                float cylinderRotSpeedThisFrame = currentRotationCurve.Evaluate(rotationProgress);
                lastSpeed = cylinderRotSpeedThisFrame;
                // Degrees turned this frame: at 60 fps, with a curve value of 1 and currentSpeed
                // 90, the cylinder turns 1.5 degrees.
                float move = Time.deltaTime * currentSpeed * cylinderRotSpeedThisFrame;

                CheckDirection(rotationProgress);
            
                if (!isClockwise) {
                    move *= -1;
                    lastSpeed *= -1;
                }

                activeCylinder.eulerAngles += new Vector3(0, move, 0);

                // loop (main)
                if (activeCylinder.eulerAngles.y > 180) {
                    activeCylinder.eulerAngles += new Vector3(0, -360, 0);
                } else if (activeCylinder.eulerAngles.y <= -180) {
                    activeCylinder.eulerAngles += new Vector3(0, 360, 0);
                }
            }

            yield return null;
        }
    }

    private void CheckDirection(float progress) {
        // At most one direction change per frame, taking the times in list order. Once all are
        // used, none follow until progress wraps.
        if (changeDirectionTimes.Count > 0 && changeDirectionTimes.Count > directionTimeIndex) {
            if (changeDirectionTimes[directionTimeIndex] <= progress) {
                if (forceDirectionChanges) {
                    isClockwise = !isClockwise;
                } else {
                    // Without forced changes, each listed time picks a random direction with even
                    // odds, so the spin may keep its current way.
                    isClockwise = ChooseWhichWayToSpin();
                }
                directionTimeIndex++;
            }
        }
    }

    private bool ChooseWhichWayToSpin() {
        float a = UnityEngine.Random.Range(0f, 1f);
        if (a >= 0.5f) {
            return false;
        } else {
            return true;
        }
    }

    private IEnumerator StopSpinningRoutine() {
        stopSpin = true;

        // Waiting one frame lets a running SpinRoutine see stopSpin and exit before the new loop
        // clears the flag. Without the wait, both loops would keep turning the cylinder.
        yield return null;

        rotationProgress = 0;

        StartCoroutine(SpinRoutine());
    }

    public void StopSpinning() {
        stopSpin = true;
    }

    public void PauseSpin(bool pauseOn) {
        pauseSpin = pauseOn;
    }
}
