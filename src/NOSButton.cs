/*
 * Shifts the player's vehicle with CarShift(true) while the button is held, first on press, then
 * after delay, then every interval. Other ready frames call CarShift(false).
 */
using UnityEngine;

public class NOSButton : MonoBehaviour {

	public float delay;
	public float interval;
	
	private bool mIsPressed = false;
	private float mNextClick = 0f;
	public VehicleControl vehController;
	
	void Awake(){
		// Overwrites any controller assigned in the inspector.
		vehController = GameObject.FindGameObjectWithTag("Player").GetComponent<VehicleControl>();
	}

	private void OnPress (bool isPressed) {
		mIsPressed = isPressed;
		mNextClick = Time.realtimeSinceStartup+ delay;
		if(isPressed) ApplyNOS();
	}
	
    void Update () {

        if (!GameLogicManager.isCarReady)
            return;

		// Because && binds tighter than ||, holding X applies it whatever the press state.
		if (mIsPressed && Time.realtimeSinceStartup >= mNextClick || Input.GetKey(KeyCode.X)) {
			mNextClick = Time.realtimeSinceStartup + this.interval;
			ApplyNOS();
		}
		else{
			Release();
		}
	}

	private void ApplyNOS(){
        vehController.CarShift(true);
	}

	private void Release(){
        vehController.CarShift(false);
	}
}
