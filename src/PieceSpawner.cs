/*
 * Keeps a row of ground pieces moving along by recycling them. On each LateUpdate the stored
 * "SpawnMode" preference picks a mode. When the oldest piece in the ground container is no longer
 * visible, it is detached, destroyed after 2 seconds, and replaced by a random piece placed 24
 * units past the newest one. In random mode, exactly one of the three biome flags is true at a
 * time. A per-biome counter drops with each replaced piece, and at zero a coin flip moves to one
 * of the other two biomes with a new count. Start must find the tagged ground container before
 * LateUpdate can run.
 */
using System;
using UnityEngine;

public class PieceSpawner : MonoBehaviour
{
    /// <summary>
    /// Children are kept in spawn order: index 0 is tested for removal and the last child sets the
    /// next spawn position. Start replaces any inspector value.
    /// </summary>
    public GameObject grounds;
    public GameObject[] townPieces;
    public GameObject[] waterPieces;
    public GameObject[] sandPieces;
    bool spawnTown = true;
    bool spawnWater;
    bool spawnSand;
    /// <summary>
    /// Pieces left in the current run, lowered once per replaced piece; the inspector values only
    /// size the first runs.
    /// </summary>
    public int firstTownCount = 5;
    public int firstWaterCount = 10;
    public int firstSandCount = 10;
    GameObject destroyedOne;
    /// <summary>
    /// Value of firstSandCount when random mode began the current sand run; for example 12, so
    /// after the first sand spawn 12 == 11 + 1.
    /// </summary>
    int startingSandCount;
    string spawnMode;
    void Start()
    {
        grounds = GameObject.FindGameObjectWithTag("StartGround");
    }
    void LateUpdate()
    {
        // Values other than 0 to 3 spawn nothing.
        switch (PlayerPrefs.GetInt("SpawnMode"))
        {
            case 0:
                SpawnRandom();
                break;
            case 1:
                SpawnOnlyCity();
                break;
            case 2:
                SpawnOnlyWater();
                break;
            case 3:
                SpawnOnlySand();
                break;
        }
    }

    void SpawnTown()
    {
        // Needs at least one child with a PieceScript on it or below it.
        if (!grounds.transform.GetChild(0).GetComponentInChildren<PieceScript>().isVisible)
        {
            firstTownCount--;

            destroyedOne = grounds.transform.GetChild(0).gameObject;
            // Without unparenting, the piece would stay at index 0 for the 2-second delay and be
            // handled again on later frames.
            destroyedOne.transform.parent = null;
            Destroy(destroyedOne, 2);
            // For example, a newest piece at x = 48 puts the new one at x = 72, with y and z at 0
            // and no rotation.
            GameObject go = Instantiate(townPieces[UnityEngine.Random.Range(0, townPieces.Length)], new Vector3(grounds.transform.GetChild(grounds.transform.childCount - 1).transform.position.x + 24, 0, 0), Quaternion.Euler(0, 0, 0));
            go.transform.parent = grounds.transform;
        }
    }


    void SpawnWater()
    {

        if (!grounds.transform.GetChild(0).GetComponentInChildren<PieceScript>().isVisible)
        {
            firstWaterCount--;
            destroyedOne = grounds.transform.GetChild(0).gameObject;
            destroyedOne.transform.parent = null;
            Destroy(destroyedOne, 2);
            GameObject go = Instantiate(waterPieces[UnityEngine.Random.Range(0, waterPieces.Length)], new Vector3(grounds.transform.GetChild(grounds.transform.childCount - 1).transform.position.x + 24, 0, 0), Quaternion.Euler(0, 0, 0));
            go.transform.parent = grounds.transform;
        }
    }

    void SpawnSand()
    {

        if (!grounds.transform.GetChild(0).GetComponentInChildren<PieceScript>().isVisible)
        {
            firstSandCount--;
            destroyedOne = grounds.transform.GetChild(0).gameObject;
            destroyedOne.transform.parent = null;
            Destroy(destroyedOne, 2);
            GameObject go = Instantiate(sandPieces[UnityEngine.Random.Range(0, sandPieces.Length)], new Vector3(grounds.transform.GetChild(grounds.transform.childCount - 1).transform.position.x + 24, 0, 0), Quaternion.Euler(0, 0, 0));
            go.transform.parent = grounds.transform;

            // True on the first sand piece of a run, which gets both DownSides children turned on.
            if (startingSandCount == firstSandCount + 1)
            {
                go.transform.Find("DownSides").GetChild(0).gameObject.SetActive(true);
                go.transform.Find("DownSides").GetChild(1).gameObject.SetActive(true);

            }

            else if (firstSandCount == 0)
            {
                foreach (Transform item in go.transform.FindChild("UpSides"))
                {
                    go.transform.Find("UpSides").GetChild(0).gameObject.SetActive(true);
                    go.transform.Find("UpSides").GetChild(1).gameObject.SetActive(true);
                }
            }
        }
    }


    void SpawnRandom()
    {
        if (spawnTown)
        {
            // The run is over: this frame only switches biome and spawns nothing, and the next
            // LateUpdate spawns in the new biome.
            if (firstTownCount <= 0)
            {

                // Range(0, 2) on ints returns 0 or 1, so each of the two biomes has an even
                // chance.
                if (UnityEngine.Random.Range(0, 2) == 1)
                {
                    spawnSand = true;
                    spawnWater = false;
                    // The integer Range excludes its maximum, so runs last 10 to 14 pieces.
                    firstSandCount = UnityEngine.Random.Range(10, 15);
                    startingSandCount = firstSandCount;
                }
                else
                {
                    spawnSand = false;
                    spawnWater = true;
                    firstWaterCount = UnityEngine.Random.Range(10, 15);
                }

                spawnTown = false;
            }

            else
            {
                SpawnTown();
            }
        }

        else if (spawnWater)
        {
            if (firstWaterCount <= 0)
            {
                if (UnityEngine.Random.Range(0, 2) == 1)
                {
                    spawnSand = true;
                    spawnTown = false;
                    firstSandCount = UnityEngine.Random.Range(10, 15);
                    startingSandCount = firstSandCount;
                }
                else
                {
                    spawnSand = false;
                    spawnTown = true;
                    firstTownCount = UnityEngine.Random.Range(10, 15);

                }
                spawnWater = false;
            }

            else
            {
                SpawnWater();
            }
        }

        else if (spawnSand)
        {
            if (firstSandCount <= 0)
            {

                if (UnityEngine.Random.Range(0, 2) == 1)
                {
                    spawnWater = false;
                    spawnTown = true;
                    firstTownCount = UnityEngine.Random.Range(10, 15);
                }
                else
                {
                    spawnWater = true;
                    spawnTown = false;
                    firstWaterCount = UnityEngine.Random.Range(10, 15);
                }
                spawnSand = false;
            }

            else
            {
                SpawnSand();
            }
        }
    }

    /// <summary>
    /// The single-biome modes skip the flag switching, so their counters keep falling past zero.
    /// </summary>
    void SpawnOnlyWater()
    {

        SpawnWater();
    }

    void SpawnOnlyCity()
    {
        SpawnTown();
    }

    void SpawnOnlySand()
    {
        SpawnSand();
    }



}
