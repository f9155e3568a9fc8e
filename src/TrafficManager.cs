/*
 * Builds a pool of traffic vehicles and keeps initMaxVehicles of them cycling ahead of the player.
 * InitTraffic instantiates one copy of each prefab per frame and counts them in carCnt. Once all
 * exist, Update starts SetTrafficVehicles, which splits the pool at random into current and unused
 * arrays. Update then starts RePositionVehicles once. After a second it spaces the current
 * vehicles ahead of the player, and every 0.25 seconds it swaps any vehicle that fell behind for a
 * random unused one placed further ahead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TrafficManager : MonoBehaviour
{
    public int initMaxVehicles = 3;
    public float[] lanePos;
    /// <summary>
    /// Gap along z between starting vehicles, divided by difficultyLevel in InitTraffic; at level 1
    /// it stays 200.
    /// </summary>
    float distBtwVehicles = 200;
    float groundHtVehicles = 16;
    /// <summary>
    /// A current vehicle more than this far behind the player is recycled.
    /// </summary>
    float maxRePosDist = 15;
    Transform playerVeh;
    public GameObject[] trafficVehiclesObjs;
    /// <summary>
    /// Filled by index in InitTraffic, so it must be at least as long as trafficVehiclesObjs.
    /// </summary>
    public Transform[] trafficVehicles;
    public GameObject[] currentTrafficVehicles;
    public GameObject[] unusedTrafficVehicles;
    bool isAllSet, isCurrentVehAllSet;
    int difficultyLevel = 1, carCnt;
    List<int> curRandomList = new List<int>();
    List<int> unusedNumList = new List<int>();


    void Start()
    {
        StartCoroutine(InitTraffic());
    }

    void Update()
    {
        // carCnt reaches the prefab count only after InitTraffic's last frame, and isAllSet makes
        // this start just once.
        if (carCnt == trafficVehiclesObjs.Length && !isAllSet)
        {
            isAllSet = true;
            StartCoroutine(SetTrafficVehicles());
        }

        // Needs the inspector array sized to initMaxVehicles, and clearing isCurrentVehAllSet
        // keeps the repositioning coroutine to a single run.
        if (isAllSet && currentTrafficVehicles.Length == initMaxVehicles && isCurrentVehAllSet)
        {
            isCurrentVehAllSet = false;
            StartCoroutine(RePositionVehicles());
        }
    }

    IEnumerator InitTraffic()
    {
        playerVeh = GameObject.FindGameObjectWithTag("Player").transform;
        distBtwVehicles = distBtwVehicles / difficultyLevel;
        for (int i = 0; i < trafficVehiclesObjs.Length; i++)
        {
            // Each copy starts at its prefab's own position and rotation, one per frame.
            GameObject trafficVeh = Instantiate(trafficVehiclesObjs[i], trafficVehiclesObjs[i].transform.position, trafficVehiclesObjs[i].transform.rotation) as GameObject;
            trafficVehicles[i] = trafficVeh.transform;
            carCnt += 1;
            yield return null;
        }
    }

    void PlaceVehiclesAtRandomInitPos()
    {
        for (int i = 0; i < initMaxVehicles; i++)
        {
            // Vehicle i goes i+1 gaps ahead, so with a gap of 200 the three start 200, 400 and 600
            // ahead, each in one of the first three lanePos entries.
            currentTrafficVehicles[i].transform.position = new Vector3(lanePos[Random.Range(0, 3)], groundHtVehicles, playerVeh.position.z + ((i + 1) * distBtwVehicles));
        }
    }

    IEnumerator SetTrafficVehicles()
    {
        int cnt = 0;
        // Draws distinct indices by retrying duplicates, so the pool must hold at least
        // initMaxVehicles vehicles for this to finish.
        while (cnt < initMaxVehicles)
        {
            int randVehNum = Random.Range(0, trafficVehicles.Length);
            if (!curRandomList.Contains(randVehNum))
            {
                curRandomList.Add(randVehNum);
                cnt++;
            }
        }

        // Every index not drawn becomes an unused vehicle.
        for (int i = 0; i < trafficVehicles.Length; i++)
        {
            if (!curRandomList.Contains(i))
            {
                unusedNumList.Add(i);
            }
        }

        int curCnt = 0;
        foreach (int i in curRandomList)
        {
            // Indices beyond the array's length are dropped instead of written.
            if (curCnt < currentTrafficVehicles.Length)
            {
                currentTrafficVehicles[curCnt] = trafficVehicles[i].gameObject;
            }
            curCnt += 1;
        }

        int unusedCnt = 0;
        foreach (int i in unusedNumList)
        {
            if (unusedCnt < unusedTrafficVehicles.Length)
            {
                unusedTrafficVehicles[unusedCnt] = trafficVehicles[i].gameObject;
            }
            unusedCnt += 1;
        }
        isCurrentVehAllSet = true;

        yield return null;
    }

    IEnumerator RePositionVehicles()
    {
        yield return new WaitForSeconds(1f);
        PlaceVehiclesAtRandomInitPos();
        bool isDone = true;
        // isDone is never cleared, so this checks for the life of the component.
        while (isDone)
        {
            for (int i = 0; i < currentTrafficVehicles.Length; i++)
            {
                if (currentTrafficVehicles[i].transform.position.z < playerVeh.position.z - maxRePosDist)
                {

                    GameObject tempVeh = currentTrafficVehicles[i];
                    // Swapping keeps each vehicle in one of the two arrays; the one that fell
                    // behind waits in the unused slot, and its replacement goes two gaps ahead,
                    // 400 units at level 1.
                    int randNum = Random.Range(0, unusedTrafficVehicles.Length);
                    currentTrafficVehicles[i] = unusedTrafficVehicles[randNum];
                    unusedTrafficVehicles[randNum] = tempVeh;
                    currentTrafficVehicles[i].transform.position = new Vector3(lanePos[Random.Range(0, 3)], groundHtVehicles, playerVeh.position.z + (2 * distBtwVehicles));
                }
            }
            yield return new WaitForSeconds(0.25f);
        }
    }
}
