/*
 * Animation event relay: MeleeTriggerOff switches the WeaponController's melee trigger off.
 */
using UnityEngine;

public class AnimationEventsHelper : MonoBehaviour {
    public WeaponController weaponController;

	void Start () {
	
	}
	
	void Update () {
	
	}

    public void MeleeTriggerOff()
    {
        weaponController.SwitchMeleeTrigger(false);
    }
}
