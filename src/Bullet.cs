/*
 * One ammo indicator with filled and unfilled states. Setup shows the filled look tinted with
 * ColorManager's current color. Empty switches to the unfilled look and leaves the color
 * unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class Bullet : MonoBehaviour {
    [SerializeField]
    RectTransform _rectTransform;
    public RectTransform RectTransform { get { return _rectTransform; } }

    [SerializeField]
    GameObject _filledObject;
    [SerializeField]
    GameObject _unfilledObject;
    [SerializeField]
    Image _image;

    public void Setup() {
        _filledObject.SetActive( true );
        _unfilledObject.SetActive( false );
        _image.color = Core.ColorManager.CurrentColor();
    }

    public void Empty() {
        _filledObject.SetActive( false );
        _unfilledObject.SetActive( true );
    }
}
