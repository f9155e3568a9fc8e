using UnityEngine;

public class LeftButton : MonoBehaviour {
	public float delay;
	public float interval;
	
	/// <summary>
	/// Static so RightButton can read it, and shared by all LeftButton instances.
	/// </summary>
	public static bool mIsPressed = false;
	private float mNextClick = 0f;
	public VehicleControl vehController;
	
	// Use this for initialization
	void Start () {
		LeftButton.mIsPressed = false;
	}
	
	// Called when the button is pressed or released
	private void OnPress (bool isPressed) {
		mIsPressed = isPressed;
		mNextClick = Time.realtimeSinceStartup+ delay;
		if(isPressed) Steer();
	}
	
	// Update is called once per frame
	
	void Update () {

        if (!GameLogicManager.isCarReady)
            return;

		if (mIsPressed&& Time.realtimeSinceStartup >= mNextClick ) {
			mNextClick = Time.realtimeSinceStartup + this.interval;
			Steer();
		}
		else if(!RightButton.mIsPressed){
			Reset();
		}
	}

	private void Steer(){
		vehController.CarSteer(-0.65f);
	}

	private void Reset(){
		vehController.CarSteer(0f);
	}
}
