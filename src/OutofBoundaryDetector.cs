/*
 * Ends the run through the Logic object's GameOver when the player enters this trigger.
 */
using UnityEngine;

public class OutofBoundaryDetector : MonoBehaviour 
{

	void OnTriggerEnter (Collider col) 
	{
		if (col.CompareTag ("Player")) 
		{
			GameObject logic = GameObject.FindGameObjectWithTag("Logic");          
			logic.SendMessage("GameOver", SendMessageOptions.DontRequireReceiver);
		}
	}
}
