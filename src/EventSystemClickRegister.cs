/*
 * Added at runtime to a clickable UI object, this relays each pointer click to the detector passed
 * to Setup, sending its own GameObject.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class EventSystemClickRegister : MonoBehaviour, IPointerClickHandler
{
    private EventSystemDetector detector;

    public void Setup(EventSystemDetector detector)
    {
        this.detector = detector;
        Debug.Log("Adding detector to " + gameObject.name);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        detector.SetLastClickedObject(gameObject);
    }
}
