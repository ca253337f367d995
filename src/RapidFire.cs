using UnityEngine;

public class RapidFire : MonoBehaviour
{
    /// <summary>
    /// This class never sets Active to true, so IsAnyActive follows slow-mo alone.
    /// </summary>
    public bool Active { get; private set; }

    private void Start()
    {
        Active = false;
    }

    public void Activate()
    {
    }
}
