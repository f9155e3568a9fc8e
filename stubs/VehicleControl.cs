// Stand-in for the car-controller asset's VehicleControl: a small working car that speeds up,
// boosts, brakes, moves forward by its speed and steers sideways.
using System.Collections;
using UnityEngine;

public enum ControlMode
{
	simple,
	touch,
	tilt,
}

/// <summary>
/// The car's two extra sounds; scripts only change their volume.
/// </summary>
[System.Serializable]
public class CarSounds
{
	public AudioSource nitro;
	public AudioSource switchGear;
}

public class VehicleControl : MonoBehaviour
{
	/// <summary>
	/// Where the steer input comes from: the arrow keys (simple), CarSteer (touch) or the device
	/// tilt (tilt).
	/// </summary>
	public ControlMode controlMode;

	/// <summary>
	/// Current speed in km/h.
	/// </summary>
	public float speed;
	public float maxSpeed = 150;
	public float handling = 6;
	public float brake = 6;

	public CarSounds carSounds = new CarSounds();

	/// <summary>
	/// km/h gained a second while accelerating; boosting doubles it.
	/// </summary>
	const float accelRate = 25f;
	/// <summary>
	/// The speed limit while boosting, as a multiple of maxSpeed.
	/// </summary>
	const float boostFactor = 1.3f;

	float accelInput;
	float steerInput;
	bool isShifting;
	bool isNOS;
	bool isBraking;
	bool isFlickering;

	public void CarAccelForward(float amount)
	{
		accelInput = amount;
	}

	public void CarSteer(float amount)
	{
		steerInput = amount;
	}

	public void CarShift(bool on)
	{
		isShifting = on;
	}

	public void OnNOSApplied()
	{
		isNOS = true;
	}

	public void OnNOSReleased()
	{
		isNOS = false;
	}

	public void OnBrakeApplied()
	{
		isBraking = true;
	}

	public void OnBrakeReleased()
	{
		isBraking = false;
	}

	/// <summary>
	/// Blinks every renderer of the car for about a second, then leaves them shown. A call while
	/// it is still blinking does nothing.
	/// </summary>
	public void FlickerCar()
	{
		if (!isFlickering)
		{
			StartCoroutine(Flicker());
		}
	}

	IEnumerator Flicker()
	{
		isFlickering = true;
		Renderer[] renderers = GetComponentsInChildren<Renderer>();

		for (int i = 0; i < 10; i++)
		{
			foreach (Renderer r in renderers)
			{
				if (r != null)
				{
					r.enabled = !r.enabled;
				}
			}
			yield return new WaitForSeconds(0.1f);
		}

		foreach (Renderer r in renderers)
		{
			if (r != null)
			{
				r.enabled = true;
			}
		}
		isFlickering = false;
	}

	/// <summary>
	/// Drives only while the car has a Rigidbody that is not kinematic. Braking wins over
	/// accelerating; above the current limit the speed eases down to it.
	/// </summary>
	void Update()
	{
		Rigidbody body = GetComponent<Rigidbody>();
		if (body == null || body.isKinematic)
		{
			return;
		}

		float dt = Time.deltaTime;
		bool isBoosting = isNOS || isShifting;
		float limit = isBoosting ? maxSpeed * boostFactor : maxSpeed;

		if (isBraking)
		{
			speed = Mathf.Max(0f, speed - brake * 10f * dt);
		}
		else if (speed > limit)
		{
			speed = Mathf.MoveTowards(speed, limit, accelRate * dt);
		}
		else if (accelInput > 0)
		{
			float rate = isBoosting ? accelRate * 2f : accelRate;
			speed = Mathf.MoveTowards(speed, limit, rate * accelInput * dt);
		}

		transform.Translate(Vector3.forward * (speed / 3.6f * dt));

		Vector3 pos = transform.position;
		pos.x += SteerInput() * handling * dt;
		transform.position = pos;
	}

	float SteerInput()
	{
		if (controlMode == ControlMode.touch)
		{
			return steerInput;
		}

		if (controlMode == ControlMode.tilt)
		{
			return Mathf.Clamp(Input.acceleration.x, -1f, 1f);
		}

		float steer = 0f;
		if (Input.GetKey(KeyCode.LeftArrow))
		{
			steer -= 1f;
		}
		if (Input.GetKey(KeyCode.RightArrow))
		{
			steer += 1f;
		}
		return steer;
	}
}
