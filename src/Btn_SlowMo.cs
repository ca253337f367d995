/*
 * Power-up button that toggles slow motion: a press cancels it while it is active and activates it
 * otherwise.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Btn_SlowMo : PowerUpBase {
    protected override void PowerUpClicked() {
        Debug.Log( "SlowMo is " + PowerUps.SlowMo.Active );
        if( PowerUps.SlowMo.Active )
            PowerUps.SlowMo.Cancel();
        else
            PowerUps.SlowMo.Activate();
    }
}
