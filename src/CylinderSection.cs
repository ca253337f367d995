/*
 * Represents one paintable slice of the cylinder. Setup resets it to unpainted with the level's
 * paint material and colour. A hit through DoPlaintSplat then either paints it, scores and
 * collects its gem, or, if it was already hit, shows the bad-hit material. IsHit separates a good
 * hit from a bad one, and PreSplat sets it without scoring.
 */
using System.Collections;
using UnityEngine;

public class CylinderSection : MonoBehaviour {
    public bool IsHit { get; private set; }

    public Transform Detector {
        get { return detector; }
    }

    [SerializeField] private GameObject beforeModel;
    [SerializeField] private GameObject afterModel;

    [SerializeField] private Renderer paintModelRenderer;
    [SerializeField] private Animation paintSplatAnimation;
    [SerializeField] private AnimationClip splatClip, fillClip;

    [SerializeField] private GameObject splatParticles;
    [SerializeField] private ParticleSystem particles;

    [SerializeField] private Transform detector;
    [SerializeField] private Transform gemPoint;

    private Gem attachedGem;
    private Material paintFillMaterial;

    public void Setup(Material paintMat) {
        // Cleared on each Setup so a gem reference from an earlier use of this section is not
        // collected again.
        attachedGem = null;
        paintFillMaterial = paintMat;

        splatParticles.SetActive(false);

        // MainModule is a struct that writes through to the particle system, so setting startColor
        // on this copy changes the particles.
        ParticleSystem.MainModule main = particles.main;
        paintModelRenderer.material = paintFillMaterial;
        main.startColor = Core.ColorManager.CurrentColor();

        IsHit = false;
        beforeModel.SetActive(true);
        afterModel.SetActive(false);
    }

    public void PreSplat() {
        IsHit = true;

        FillAnim();
    }

    public void AddGem() {
        // Parenting under gemPoint with a zeroed local transform puts the gem exactly at that
        // point and makes it move with the section.
        attachedGem = Core.GemManager.SpawnGem().GetComponent<Gem>();
        attachedGem.transform.SetParent(gemPoint);
        attachedGem.transform.localPosition = Vector3.zero;
        attachedGem.transform.localEulerAngles = Vector3.zero;
    }

    public void DoPlaintSplat() {
        if (!IsHit) {
            Core.PaintGun.DoGoodHit();
            Core.Scoring.ChangeScore();
            IsHit = true;
            Sequences.GoodHit.Activate();
            AudioManager.PaintSplat.PlaySplat();
            if (attachedGem != null) {
                AudioManager.PaintSplat.PlayCollectGem();
                Core.GemManager.CollectGem(attachedGem.gameObject);
                attachedGem.DoAnimation();
            }
            StartCoroutine(PaintHitAnimationRoutine());

        } else {
            // Repaint restores the fill material after this bad-hit swap.
            paintModelRenderer.material = Core.ColorManager.BadHitMaterial;
            Sequences.BadHit.Activate(this);
            AudioManager.PaintSplat.PlayBadHit();
        }
    }

    private IEnumerator PaintHitAnimationRoutine() {
        afterModel.SetActive(true);
        paintSplatAnimation.clip = splatClip;
        paintSplatAnimation.Play();
        splatParticles.SetActive(true);

        // Splat particles show for two seconds and are then hidden; the splat animation plays on
        // by itself.
        yield return new WaitForSeconds(2.0f);
        splatParticles.SetActive(false);
    }

    public void FillAnim() {
        afterModel.SetActive(true);
        paintSplatAnimation.clip = fillClip;
        paintSplatAnimation.Play();
    }

    public void Repaint() {
        paintModelRenderer.material = paintFillMaterial;
    }
}
