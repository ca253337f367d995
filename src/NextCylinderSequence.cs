/*
 * Brings in the next floor after one is completed. After a pause it speeds up the spin, creates a
 * new cylinder and moves it to its place while easing the whole tower along a curve. It then shows
 * the gun and lets firing resume.
 */
using System.Collections;
using UnityEngine;

public class NextCylinderSequence : MonoBehaviour
{
    public void Activate()
    {
        StartCoroutine(NextCylinderRoutine());
    }

    private IEnumerator NextCylinderRoutine()
    {
        yield return new WaitForSeconds(Variables.NextCylinder.PauseBeforeCylinderDropIn);

        Core.SpinManager.SpeedUp();

        Core.CylinderManager.NewCylinder(false);

        // With 4 cylinders and a Y scale of 0.45, the new cylinder ends at (4 - 1) × 0.45 = 1.35.
        float cylinderEndY = (Core.CylinderManager.CylinderCount - 1) * Variables.NextCylinder.CylinderYScale;

        Core.CylinderManager.CurrentCylinder.DoMoveDown(Variables.NextCylinder.TimeToMoveDown, cylinderEndY);

        Vector3 startPos = Core.CylinderManager.RootTransform.position;
        float i = 0f;
        while(i < 1f)
        {
            // i runs from 0 toward 1 over TimeToMoveDown seconds. At 1 second and 60 fps it grows
            // by about 0.0167 per frame.
            i += Time.deltaTime * (1 / Variables.NextCylinder.TimeToMoveDown);
            float y = Variables.NextCylinder.TowerMoveCurve.Evaluate(i) * Variables.NextCylinder.CylinderYScale;
            // Position is recomputed from startPos each frame rather than added to, so the total
            // offset equals the curve's value times one cylinder height. x and z are forced to 0.
            Core.CylinderManager.RootTransform.position = new Vector3(0, startPos.y + y, 0);
            yield return null;
        }
                
        Core.PaintGun.ShowLoadObject(true);
        Core.PlayerInput.StartFiring();
        Core.CylinderManager.ClearUpBottomCylinders();
    }
}
