/*
 * When the player enters, asks the road generator once to move the other road pattern, passing
 * this trigger's tag; the generator re-arms the flag later.
 */
using UnityEngine;

public class RoadGenFwdTrigger : MonoBehaviour
{
	public GameObject RoadGenerator;
	public bool isAlreadyTriggered;
	string playerTag = "Player";

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == playerTag && !isAlreadyTriggered)
		{
			isAlreadyTriggered = true;
			RoadGenerator.SendMessage("GenerateNextBwdRoadPattern",transform.tag,SendMessageOptions.DontRequireReceiver);
		}
	}
}
