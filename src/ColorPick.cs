/*
 * A colour swatch that holds its id, colour, price and the car indices it is unlocked for. For ids
 * above 2 the list is loaded through PlayerPrefsX, or created as nine -1 entries. RefreshColor
 * shows the price badge named "Blue" only when the current car is not in that list.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ColorPick : MonoBehaviour {
    public int colorId;
    public Color colorCode;
    public int price;
    public bool available;
    public int[] availableCarIds;

    // Use this for initialization
    void Start () {
        // Ids 0 to 2 skip loading, so their availableCarIds keeps its Inspector value.
        if (colorId > 2)
        {
            if (PlayerPrefsX.GetIntArray("CarsForColor" + colorId, -1, 9) != null)
                availableCarIds = PlayerPrefsX.GetIntArray("CarsForColor" + colorId);
            else
            {
                // Nine slots, each -1 meaning no car; a car index in any slot hides the price for
                // that car.
                PlayerPrefsX.SetIntArray("CarsForColor" + colorId, new int[] { -1, -1, -1, -1, -1, -1, -1, -1, -1 });
                availableCarIds = new int[] { -1, -1, -1, -1, -1, -1, -1, -1, -1 };
            }
        }
        RefreshColor();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void RefreshColor()
    {
        RefreshBadge(transform, availableCarIds, price);
    }

    /// <summary>
    /// Also refreshes the wheel swatches' badges.
    /// </summary>
    public static void RefreshBadge(Transform transform, int[] availableCarIds, int price)
    {
        if (transform.Find("Blue/Text") != null)
        {
            // With list {2, -1, ...} the badge hides for currentCar 2 and shows the price for
            // currentCar 3.
            if (Array.IndexOf(availableCarIds, PlayerPrefs.GetInt("currentCar")) == -1)
            {
                transform.Find("Blue").gameObject.SetActive(true);
                transform.Find("Blue/Text").GetComponent<Text>().text = price.ToString();
            }
            else
            {
                transform.Find("Blue").gameObject.SetActive(false);
            }
        }
    }
}
