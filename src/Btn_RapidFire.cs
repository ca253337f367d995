/*
 * Power-up button whose PowerUpClicked override activates rapid fire.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Btn_RapidFire : PowerUpBase {
    protected override void PowerUpClicked() {
        PowerUps.RapidFire.Activate();
    }
}
