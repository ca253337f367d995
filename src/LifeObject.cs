/*
 * Drives one life icon in the UI. Start records the filled image's colour and scale, so
 * ActivateLife can stop the loss animation and restore position, colour and scale before showing
 * the icon again; LoseLife only plays the animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class LifeObject : MonoBehaviour
{
    [SerializeField]
    private GameObject group;

    [SerializeField]
    private GameObject filled;

    [SerializeField]
    private Animation loseLifeAnim;

    private Image image;
    private Color color;
    private Vector3 scale;

    void Start()
    {
        image = filled.GetComponent<Image>();
        color = image.color;
        scale = filled.transform.localScale;
    }

    public void ActivateLife()
    {
        loseLifeAnim.Stop();
        filled.transform.localPosition = Vector3.zero;
        image.color = color;
        filled.transform.localScale = scale;
        group.SetActive(true);
        filled.SetActive(true);
    }

    public void LoseLife()
    {
        loseLifeAnim.Play();
    }


    public void DeactivateLife()
    {
        group.SetActive(false);
    }
}
