/*
 * Builds a ring of 18 pooled sections around this object for one level, marking some as
 * pre-splatted and others as carrying gems. It also drives the cylinder's visual lifecycle: a
 * curved drop into place that fires a ring wave halfway, then glow and a complete model once
 * painted, then fireworks. Setup must run before FrontSection, PaintAtEnd or CylinderSectionCount,
 * since those read the list it creates.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Cylinder : MonoBehaviour {

    [SerializeField] private GameObject sectionPrefab;
    [SerializeField] private GameObject dividers;
    [SerializeField] private GameObject ringWave;
    [SerializeField] private GameObject cylinderComplete;
    [SerializeField] private GameObject fireworks;
    [SerializeField] private GameObject cylinderGlow;

    /// <summary>
    /// Reset and PaintAtEnd return these sections to the pool without clearing the list. Setup
    /// replaces the list with a new one.
    /// </summary>
    private List<CylinderSection> cylinderSections;

    public int CylinderSectionCount { get { return cylinderSections.Count; } }

    public void Reset() {
        foreach (CylinderSection section in cylinderSections) {
            Core.Pooling.Despawn(section.gameObject);
        }
        cylinderGlow.SetActive(false);
        ringWave.SetActive(false);
        fireworks.SetActive(false);
    }

    public void Setup(Material paintMat, LevelDataPreSplat preSplats) {
        List<int> gemPos = Core.GemManager.CalculateGemsToPlace(preSplats);

        cylinderComplete.SetActive(false);
        cylinderComplete.GetComponent<Renderer>().material = paintMat;

        cylinderSections = new List<CylinderSection>();

        // Each section is turned 20 degrees further, so the 18 cover the full circle: section 0 at
        // z 180, section 9 at 0, section 17 at -160.
        for (int i = 0; i < 18; i++) {
            CylinderSection newSection = Core.Pooling.Spawn(sectionPrefab).GetComponent<CylinderSection>();
            newSection.transform.SetParent(transform);
            newSection.transform.localPosition = new Vector3(0, 0, 0);
            newSection.transform.localEulerAngles = new Vector3(-90, 0, (180 - (i * 20)));

            bool hasGem = gemPos.Contains(i);

            newSection.Setup(paintMat);

            // A pre-splatted index takes precedence, so it gets no gem even when the gem list
            // includes it.
            if (preSplats.PreSplatList.Contains(i)) {
                newSection.PreSplat();
            } else if (hasGem) {
                newSection.AddGem();
            }

            cylinderSections.Add(newSection);
        }
    }

    /// <summary>
    /// Picks the section whose detector has the smallest world z; ties keep the earlier section. An
    /// empty list throws at index 0.
    /// </summary>
    public CylinderSection FrontSection() {
        float closest = float.MaxValue;
        CylinderSection sectionFace = cylinderSections[0];
        foreach (CylinderSection section in cylinderSections) {
            if (section.Detector.position.z < closest) {
                closest = section.Detector.position.z;
                sectionFace = section;
            }
        }

        return sectionFace;
    }

    public void DoMoveDown(float time, float endY) {
        StartCoroutine(MoveDownRoutine(time, endY));
    }

    private IEnumerator MoveDownRoutine(float time, float endY) {
        // The curve's output is an offset added to endY each frame. The final position is endY
        // plus the curve value at the last l, which can land just past 1.
        Vector3 endPos = new Vector3(transform.localPosition.x, endY, transform.position.z);

        float l = 0;
        while (l < 1) {
            // Progress runs from 0 to 1 over Variables.NextCylinder.TimeToMoveDown seconds.
            l += Time.deltaTime * (1 / Variables.NextCylinder.TimeToMoveDown);
            float y = Variables.NextCylinder.CylinderMoveCurve.Evaluate(l);
            transform.localPosition = new Vector3(endPos.x, endPos.y + y, endPos.z);

            // The ring wave fires once, on the first frame progress reaches half. The activeSelf
            // check stops repeats, and Reset turns the ring wave off again for the next cylinder.
            if (l >= 0.5f) {
                if (!ringWave.activeSelf) {
                    TriggerRingwave();
                }

            }
            
            yield return null;
        }
    }

    public void TriggerRingwave() {
        AudioManager.CylinderEffects.PlayCylinderImpact();
        ringWave.SetActive(true);
    }

    /// <summary>
    /// Swaps the 18 sections for the single cylinderComplete model, which Setup gave the same paint
    /// material.
    /// </summary>
    public void PaintAtEnd() {
        DoGlow();
        cylinderComplete.SetActive(true);
        foreach (CylinderSection section in cylinderSections) {
            Core.Pooling.Despawn(section.gameObject);
        }
    }

    public void DoGlow() {
        cylinderGlow.SetActive(true);
    }

    public void Fireworks() {
        fireworks.SetActive(true);
    }
}
