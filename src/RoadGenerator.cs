/*
 * Leapfrogs two road patterns along z so the road seems endless. LateUpdate records whether the
 * player moved forward or back. When a trigger fires, GenerateNextBwdRoadPattern moves the other
 * pattern one length in that direction from the last placed position. It gives that pattern a
 * random building unlike the one on the current road, then re-arms its trigger. Start seats one
 * building from each half of the array on the two roads.
 */
using UnityEngine;

public class RoadGenerator : MonoBehaviour
{
    Transform playerVehicle;
    int fwdRoadBlocksCovered = 1;
    public Transform[] roadPatterns;
    public Transform trigger0, trigger1;
    int currentBuildingSet;
    public Transform[] buildingPatterns;
    string playerTag = "Player";
    Vector3 playerInitPosition;
    public float roadPatternLength = 295;
    float currentRoadPatZPosition = 0;
    Vector3 initPos;

    //direction variables
    int playerDirection = 1; //1 = fwd, -1 = bwd
    int lastUsedPattern;

    Vector3 playerCurPos, playerPrevPos;

    void Start()
    {
        playerVehicle = GameObject.FindGameObjectWithTag(playerTag).transform;
        playerInitPosition = transform.position;
        currentRoadPatZPosition = 0;
        initPos = transform.position;

        //generating initial building patterns
        int num1 = Random.Range(0, buildingPatterns.Length / 2);
        buildingPatterns[num1].transform.parent = roadPatterns[0].transform;
        buildingPatterns[num1].transform.position = new Vector3(0, 0, 0);

        int num2 = Random.Range(buildingPatterns.Length / 2, buildingPatterns.Length);
        buildingPatterns[num2].transform.parent = roadPatterns[1].transform;
        // The second building sits one pattern length ahead of the first, which is at the origin.
        buildingPatterns[num2].transform.position = buildingPatterns[num1].transform.position + new Vector3(0, 0, roadPatternLength);
    }

    void LateUpdate()
    {
        playerCurPos.z = playerVehicle.localPosition.z;
        // Only z is compared, and standing still counts as forward.
        if (playerCurPos.z >= playerPrevPos.z)
        {
            playerDirection = 1;
        }
        else
        {
            playerDirection = -1;
        }
        playerPrevPos.z = playerCurPos.z;
    }

    public void GenerateNextBwdRoadPattern(string currentRoad)
    {
        int newRoadPatNum = 0;
        // The firing trigger's tag names the road it belongs to, "0" or "1", and the other road is
        // the one moved; int.Parse below needs the tag to be numeric.
        if (currentRoad.Equals("0")) {
            newRoadPatNum = 1;
        } else if (currentRoad.Equals("1")) {
            newRoadPatNum = 0;
        }

        // With length 295 and the last road at 295, moving forward places the new road at 590 and
        // moving back places it at 0.
        float newRoadPatPosZ = currentRoadPatZPosition + (roadPatternLength * playerDirection);

        if (currentRoadPatZPosition == 0) {
            roadPatterns [newRoadPatNum].localPosition = new Vector3 (0, -0.11f, newRoadPatPosZ);
		} else {
			roadPatterns [newRoadPatNum].localPosition = new Vector3 (0, -0.11f, newRoadPatPosZ);
        }

        // The child named Track on each road is its current building; the old one's tag, trackN,
        // is compared below so the building just driven through is not chosen again.
        Transform oldTrack = roadPatterns[int.Parse(currentRoad)].transform.FindChild("Track");
        Transform newRoadTrack = roadPatterns[newRoadPatNum].transform.FindChild("Track");
        if (newRoadTrack != null)
        {
            // The moved road's old building is unparented and parked at (-999, 0, -999) so it
            // stops travelling with the road.
            newRoadTrack.parent = null;
            newRoadTrack.position = new Vector3(-999, 0, -999);
        }

        //choosing a random pattern to display
        int tempRandNum = Random.Range(0, buildingPatterns.Length);
        // Rerolls until the pick's track tag differs from the building on the road just entered.
        while ("track" + tempRandNum == oldTrack.tag)
        {
            tempRandNum = Random.Range(0, buildingPatterns.Length);
        }

        buildingPatterns[tempRandNum].transform.parent = roadPatterns[newRoadPatNum].transform;
        buildingPatterns[tempRandNum].transform.position = roadPatterns[newRoadPatNum].transform.position;
        // TrackManager on the chosen building prepares its landslide and power-ups for this pass.
        buildingPatterns[tempRandNum].GetComponent<TrackManager>().LandSlideInit();
        buildingPatterns[tempRandNum].GetComponent<TrackManager>().ShowPowerUps();

        fwdRoadBlocksCovered += 1;

        //resetting the trigger
        if (newRoadPatNum == 0)
        {
            trigger0.GetComponent<RoadGenFwdTrigger>().isAlreadyTriggered = false;
        }
        else if (newRoadPatNum == 1)
        {
            trigger1.GetComponent<RoadGenFwdTrigger>().isAlreadyTriggered = false;
        }

        currentRoadPatZPosition = newRoadPatPosZ;
    }
}
