/*
 * Base class for click-driven popups. Subclasses fill clickableObjects in Awake, Start then adds a
 * click relay to each, and each relayed click stores the sender in lastClickedObject before
 * calling the subclass's ObjectClicked.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class EventSystemDetector : MonoBehaviour
{
    protected GameObject lastClickedObject;
    protected List<GameObject> clickableObjects;

    private void Start()
    {
        foreach(GameObject gameObject in clickableObjects)
        {
            gameObject.AddComponent<EventSystemClickRegister>();
            gameObject.GetComponent<EventSystemClickRegister>().Setup(this);
        }
    }

    public void SetLastClickedObject(GameObject go)
    {
        lastClickedObject = go;
        ObjectClicked();
    }

    protected abstract void ObjectClicked();
}
