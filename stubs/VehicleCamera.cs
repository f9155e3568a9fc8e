// Stand-in for the car-controller asset's VehicleCamera: follows its target at a fixed offset.
using UnityEngine;

public class VehicleCamera : MonoBehaviour
{
	public Transform target;
	public Vector3 offset = new Vector3(0, 6, -12);

	void LateUpdate()
	{
		if (target != null)
		{
			transform.position = target.position + offset;
		}
	}
}
