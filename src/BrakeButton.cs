/*
 * Sends a press to the vehicle controller as repeated brake calls: one on press, the next after
 * delay seconds, then one every interval seconds while held. Nothing reaches the controller until
 * the car is ready.
 */
using UnityEngine;

public class BrakeButton : MonoBehaviour 
{
	public float delay;
	public float interval;
	private float mNextClick;	

	public VehicleControl vehController;

	public static bool mIsPressed = false;

	// Use this for initialization
	void Start () 
	{
		mIsPressed = false;
	}

	void OnPress (bool isPressed)
	{
		mIsPressed = isPressed;
		// Real time ignores Time.timeScale, so repeats still come while the game is paused.
		mNextClick = Time.realtimeSinceStartup + delay;
		if (isPressed) {
			Brake ();
		}
	}

	void Update()
	{
		if (!GameLogicManager.isCarReady) {
			return;
		}

		if (mIsPressed && Time.realtimeSinceStartup >= mNextClick) 
		{
			mNextClick = Time.realtimeSinceStartup + interval;
			Brake();			
		}
		else {
			Release ();
		}
	}

	void Brake()
	{
		if (GameLogicManager.isCarReady) {
			vehController.OnBrakeApplied ();		
		}
	}

	void Release()
	{
		if (GameLogicManager.isCarReady) {
			vehController.OnBrakeReleased ();
		}
	}
}
