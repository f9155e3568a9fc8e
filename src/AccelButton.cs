/*
 * Runs NOS on the vehicle controller while the button is held or X is down. It fires once on
 * press, again after delay, then every interval. Any ready frame without those conditions releases
 * NOS.
 */
using UnityEngine;

public class AccelButton : MonoBehaviour {

	public float delay;
	public float interval;

	private bool mIsPressed = false;
	private float mNextClick = 0f;
	public VehicleControl vehController;
	
    void Start() {
	}

	private void OnPress(bool isPressed) {
		mIsPressed = isPressed;
		mNextClick = Time.realtimeSinceStartup + delay;
		if (isPressed) Accel();
	}

	void Update () {

        if (!GameLogicManager.isCarReady)
            return;

		if ((mIsPressed && Time.realtimeSinceStartup >= mNextClick) || Input.GetKey(KeyCode.X)) {
			mNextClick = Time.realtimeSinceStartup + this.interval;
			Accel();
		} else {
            Deccel();
		}
	}

	private void Accel() {
        // A held brake button blocks NOS even while this button or X is held.
        if (GameLogicManager.isCarReady && !BrakeButton.mIsPressed)
            vehController.OnNOSApplied();
	}

	private void Deccel() {
        if (GameLogicManager.isCarReady)
		    vehController.OnNOSReleased();
	}
}
