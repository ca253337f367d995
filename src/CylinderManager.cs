/*
 * Builds the tower of pooled cylinders under towerRoot. Each NewCylinder call advances the color,
 * loads the next pre-splat data, sets the bullet count, then spawns, places and sets up a cylinder
 * and hands it to SpinManager. allCylinders holds the tower in build order, oldest first, and
 * ClearUpBottomCylinders trims it from the bottom.
 */
using System.Collections.Generic;
using UnityEngine;

public class CylinderManager : MonoBehaviour
{
    public Cylinder CurrentCylinder
    {
        get;
        private set;
    }

    public int CylinderCount
    {
        get
        {
            return allCylinders.Count;
        }
    }

    public Transform RootTransform
    {
        get
        {
            return towerRoot;
        }
    }

    public void Reset()
    {
        towerRoot.transform.position = Vector3.zero;
        foreach(Cylinder cylinder in allCylinders)
        {
            cylinder.Reset();
            Core.Pooling.Despawn(cylinder.gameObject);
        }
        allCylinders.Clear();
    }

    public void NewCylinder(bool firstCylinder)
    {
        // Runs first so that CurrentMaterial, read by Setup below, is the material made for this
        // cylinder's new color.
        Core.ColorManager.NextColor();
        LevelDataPreSplat splatData = Levels.Data.GetPreSplats();

        int numberOfBullets = Levels.Difficulty.CalculateNumberOfBullets(splatData);
        Core.BulletManager.NewLevel(numberOfBullets);

        CurrentCylinder = Core.Pooling.Spawn(cylinderRootPrefab).GetComponent<Cylinder>();
        CurrentCylinder.transform.SetParent(towerRoot);
        CurrentCylinder.transform.localPosition = Vector3.zero;

        if (firstCylinder == false)
        {
            // Later cylinders start at the move curve's first value plus one unit per cylinder
            // already in the list: with a curve value of 2 and 3 cylinders, y is 5.
            float yPos = Variables.NextCylinder.CylinderMoveCurve.Evaluate(0);
            CurrentCylinder.transform.localPosition = new Vector3(0, yPos + allCylinders.Count, 0);
        }
        CurrentCylinder.transform.localEulerAngles = Vector3.zero;

        CurrentCylinder.Setup(Core.ColorManager.CurrentMaterial, splatData);
        allCylinders.Add(CurrentCylinder);
        Core.SpinManager.StartNewCylinder(CurrentCylinder.transform);
    }

    public CylinderSection FrontSection()
    {
        return CurrentCylinder.FrontSection();
    }

    public Cylinder PreviousCylinder
    {
        get
        {
            // The entry second from the end, built before CurrentCylinder; needs at least two
            // cylinders.
            return allCylinders[allCylinders.Count - 2];
        }
    }

    public Cylinder CylinderAtIndex(int i)
    {
        return allCylinders[i];
    }

    public void ClearUpBottomCylinders()
    {
        // Removes only the oldest cylinder per call, so a list of 18 drops to 17.
        if(allCylinders.Count > 16)
        {
            Core.Pooling.Despawn(allCylinders[0].gameObject);
            allCylinders.RemoveAt(0);
        }
    }

    [SerializeField]
    private GameObject cylinderRootPrefab;
    [SerializeField]
    private Transform towerRoot;

    private List<Cylinder> allCylinders = new List<Cylinder>();
}
