/*
 * Gives static access to the color and next-cylinder settings components, found in the scene
 * during Awake.
 */
using UnityEngine;

public class Variables : MonoBehaviour
{
    public static Variables_Color Color;
    public static NextCylinder NextCylinder;
   

    private void Awake()
    {
        Color = (Variables_Color)FindObjectOfType(typeof(Variables_Color));
        NextCylinder = (NextCylinder)FindObjectOfType(typeof(NextCylinder));        
    }
}
