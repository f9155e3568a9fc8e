/*
 * Places an obstacle in lane -7, 0 or 7 at a fixed height, offset units further along z than its
 * previous spot, and repeats that once the player is 100 units past. Touching the player costs 20
 * health and turns on physics.
 */
using UnityEngine;

public class RoadObstacleObj : MonoBehaviour
{
    Transform playerVeh;
    bool isCollided;
    public float offset = 400;
    public float height = 16;
    float[] lanes = new float[3];
    Vector3 currentPos;

    void Start()
    {
        playerVeh = GameObject.FindGameObjectWithTag("Player").transform;
        lanes[0] = -7;
        lanes[1] = 0;
        lanes[2] = 7;
        ResetPosition();
    }

    void Update()
    {
		if (playerVeh.transform.position.z > this.transform.position.z + 100) {
            ResetPosition();
        }

        if (isCollided) {
            // After a hit it drifts toward a point 20 up and 10 back from where it was placed,
            // until the next reset.
            transform.position = Vector3.Lerp(transform.position, new Vector3(currentPos.x, currentPos.y + 20, currentPos.z - 10), Time.deltaTime * 1);
        }
    }

    void ResetPosition()
    {
        isCollided = false;
        // Kinematic again so physics from a previous hit stops moving it.
        this.GetComponent<Rigidbody>().isKinematic = true;
        transform.position = new Vector3(lanes[Random.Range(0, lanes.Length)], height, transform.position.z + offset);
        currentPos = transform.position;
        transform.rotation = Quaternion.identity;
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            this.GetComponent<Rigidbody>().isKinematic = false;
            isCollided = true;
            GameLogicManager.currentHealth -= 20;
        }
    }
}
