/*
 * Makes a piece of broken road sink after the player enters its trigger, with a 3-in-10 chance
 * (rolls 7–9). ResetToInit puts it back at its starting local position, and TrackManager calls it.
 */
using UnityEngine;
using System.Collections;

public class LandSlidePart : MonoBehaviour 
{
	private Vector3 InitPos;
	private GameObject vfxObj;
	
	void Start()
	{
		InitPos = transform.localPosition;
		
		vfxObj = GameObject.FindGameObjectWithTag ("vfx_obj");
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.CompareTag ("Player")) 
		{
			int index = Random.Range(0, 10);

			if(index > 6)
			{
				
				if(vfxObj)
				{
					VFXManager.instance.PlayLandSlide();
				}

				StartCoroutine(StartLandSliding());
			}
		}
	}

	public void ResetToInit()
	{
		transform.localPosition = InitPos;
	}
	
	IEnumerator StartLandSliding()
	{
		float t = 0;
		
		// Each frame lowers y by t while t grows 1.5 per second, so the sinking lasts about 0.67
		// s. The total drop depends on the frame rate.
		while (t < 1) 
		{
			transform.position = new Vector3(transform.position.x, transform.position.y - t, transform.position.z);
			
			yield return null;
			t+= Time.deltaTime * 1.5f;
		}
	}
}
