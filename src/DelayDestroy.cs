/*
 * Waits 1.5 seconds after Start in a coroutine, then destroys its own game object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DelayDestroy : MonoBehaviour {

	void Start ()
    {
        StartCoroutine(DelayDes());
	}

    IEnumerator DelayDes()
    {
        yield return new WaitForSeconds(1.5f);
        Destroy(gameObject);
    }
}
