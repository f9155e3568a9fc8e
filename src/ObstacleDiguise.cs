/*
 * Keeps one randomly chosen avatar obstacle on the road ahead of the player and swaps it for a new
 * random instance once the player is 250 units past it. Each instance is placed minspawnDist to
 * maxspawnDist ahead of the player, just below the player's height.
 */
using UnityEngine;

public class ObstacleDiguise : MonoBehaviour
{
    public GameObject[] avatars;
    Transform playerVeh;
    GameObject avatar;
    int instCnt;
    float minRange = -3, maxRange = 3;
    public float minspawnDist = 200, maxspawnDist = 350;

    void Start ()
    {
        playerVeh = GameObject.FindGameObjectWithTag("Player").transform;
        instCnt = 0;
        DiguiseRandom();
    }

    void Update()
    {
        if (avatar) {
			if (playerVeh.transform.position.z > avatar.transform.position.z + 250) {
                DiguiseRandom();
            }
        }
    }

    void DiguiseRandom()
    {
        int r = Random.Range(0, avatars.Length);
        if (avatar != null) {
            Destroy(avatar);
		}

		avatar = Instantiate (avatars [r], new Vector3 (Random.Range (-7, 7), 1000, 100), Quaternion.Euler (0, 180, 0)) as GameObject;
		instCnt += 1;

		if (avatar) {
			avatar.transform.parent = this.transform;
			avatar.GetComponent<BoxCollider> ().enabled = true;
			// The x offset is the sum of two draws from -3 to 3, so it spans -6 to 6 and favours
			// the centre.
			avatar.transform.position = new Vector3 (Random.Range (minRange, maxRange) + Random.Range (minRange, maxRange), playerVeh.transform.position.y + -0.23f, playerVeh.transform.position.z + Random.Range (minspawnDist, maxspawnDist));
		}
		// The first instance, made from Start, is shrunk to 0.01 scale with its collider off, so
		// it cannot be hit.
		if (instCnt == 1) {
			avatar.transform.localScale = new Vector3 (0.01f, 0.01f, 0.01f);
			avatar.GetComponent<BoxCollider> ().enabled = false;
		}
	}
}
