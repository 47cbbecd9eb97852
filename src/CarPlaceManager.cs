/*
 * Runs the garage car carousel. The index of the car on show is kept in PlayerPrefs under
 * "currentCar", and the last unlocked car under "selectedCar". The arrow buttons swap which child
 * of the "Cylinder" object is active. A priced car shows a price panel whose buy button opens a
 * confirm dialog and then a result panel. An unlocked car instead gets the colour, wheel and
 * upgrade tabs, reset from its VehicleManager entry. CarStatsManager and ColorPick read
 * "currentCar" from PlayerPrefs, so it is written before they are refreshed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class CarPlaceManager : MonoBehaviour
{

    /// <summary>
    /// Parent whose children are the car models in index order. It is resolved by name in Start, so
    /// anything that indexes it must run after Start.
    /// </summary>
    GameObject cars;
    public GameObject carPricePanel;
    public GameObject buyPanel;
    public GameObject winPanel;
    /// <summary>
    /// Index of the car on show, mirrored into PlayerPrefs "currentCar". The arrow handlers move it
    /// by one, and Update disables the arrow at either end.
    /// </summary>
    private int currentCar;
    /// <summary>
    /// Child index that is currently active, so the next arrow click can hide it before showing the
    /// new one.
    /// </summary>
    private int prevCarId;
    public GameObject left;
    public GameObject right;
    public Transform colors;
    public Transform wheels;
    public Transform upgrades;
    public VehicleManager carManager;
    public CarStatsManager carStatsManager;
    private Transform tempCol;
    private Transform tempTire;
    public float rotationSpeed = 2f;
    /// <summary>
    /// Set by BuyCar and cleared by either arrow. CancelBuy and ActivatePricePanel use it to decide
    /// whether the price panel comes back after a dialog closes.
    /// </summary>
    private bool carBought = false;
    private string zoneId = "YOUR_ZONE_ID"; //video

    void Awake()
    {
        // On first run both keys start at car 0. Later runs reopen on the last unlocked car rather
        // than the last car viewed, because currentCar is reset from selectedCar.
        if (!PlayerPrefs.HasKey("currentCar"))
        {
            PlayerPrefs.SetInt("currentCar", 0);
            PlayerPrefs.SetInt("selectedCar", 0);
        }

        prevCarId = PlayerPrefs.GetInt("selectedCar");
        currentCar = PlayerPrefs.GetInt("selectedCar");
        PlayerPrefs.SetInt("currentCar", currentCar);
    }

    private void OnVideoFinished(bool ad_shown)
    {
        // Credits 250 to the saved "totalMoney" only when the ad was shown. CancelBuy then closes
        // the buy dialog and refreshes the money text.
        if (ad_shown)
        {
            //WATCHED FINE 
            PlayerPrefs.SetInt("totalMoney", PlayerPrefs.GetInt("totalMoney") + 250);
            CancelBuy();
            ShowWinPanel("TEBRİKLER, 250 PARA KAZANDINIZ.");
        }
    }

    // Use this for initialization
    void Start()
    {
        // The colour page opens first. A textured car then switches to upgrades and hides the
        // colour page and disables its tab, since SetDefaultColors only runs for untextured cars.
        OpenColorsPage();

        cars = GameObject.Find("Cylinder");
        // Only the saved car is activated, which matches the prevCarId set in Awake.
        cars.transform.GetChild(PlayerPrefs.GetInt("selectedCar")).gameObject.SetActive(true);
        if (carManager.vehicles[currentCar].Textured)
        {
            OpenUpgradesPage();
            colors.parent.gameObject.SetActive(false);
            colors.parent.parent.gameObject.GetComponent<Button>().interactable = false;
        }
        else
        {
            SetDefaultColors();
        }
        SetDefaultWheels();

        carStatsManager.SetSliderSettings();
    }

    // Update is called once per frame
    void Update()
    {
        // Spins the stand about its local z axis at rotationSpeed degrees per second.
        transform.Rotate(new Vector3(0, 0, Time.deltaTime) * rotationSpeed);
        // Arrow state is recomputed every frame from the saved index: at 0 the left arrow is
        // disabled, and at the last child of cars the right arrow is disabled.
        if (PlayerPrefs.GetInt("currentCar") == 0)
        {
            left.GetComponent<Button>().interactable = false;
        }
        else if (PlayerPrefs.GetInt("currentCar") == (cars.transform.childCount - 1))
        {
            right.GetComponent<Button>().interactable = false;
        }
        else
        {
            left.GetComponent<Button>().interactable = true;
            right.GetComponent<Button>().interactable = true;
        }
    }

    public void OnRightClick()
    {
        // The buy button's listeners are removed on every move so that clicks don't stack one
        // listener per visit.
        currentCar++;
        carBought = false;
        carPricePanel.transform.Find("BuyBtn").GetComponent<Button>().onClick.RemoveAllListeners();
        PlayerPrefs.SetInt("currentCar", currentCar);
        // Hide the previous model, show the new one, then record it as the active child for the
        // next move.
        cars.gameObject.transform.GetChild(prevCarId).gameObject.SetActive(false);
        cars.transform.GetChild(PlayerPrefs.GetInt("currentCar")).gameObject.SetActive(true);
        prevCarId = currentCar;
        carStatsManager.SetSliderSettings();
        // A positive Price marks a locked car: show its price and buy button, hide all three
        // customisation tabs and disable the button tagged PlayBtn. Price 0 means unlocked, so the
        // car becomes selectedCar and the tabs come back with its saved wheel, upgrade and, for
        // untextured cars, colour choices.
        if (carManager.vehicles[PlayerPrefs.GetInt("currentCar")].Price > 0)
        {
            carPricePanel.transform.Find("Image/Text").GetComponent<Text>().text = carManager.vehicles[PlayerPrefs.GetInt("currentCar")].Price.ToString();
            carPricePanel.SetActive(true);
            // The lambda reads the price from PlayerPrefs and the vehicle list when clicked, not
            // when added.
            carPricePanel.transform.Find("BuyBtn").GetComponent<Button>().onClick.AddListener(() => { PromptToBuyCar("BU ARACI " + carManager.vehicles[PlayerPrefs.GetInt("currentCar")].Price + " PARAYA AÇMAK İSTİYOR MUSUNUZ?"); });
            colors.parent.parent.gameObject.SetActive(false);
            wheels.parent.parent.gameObject.SetActive(false);
            upgrades.parent.parent.gameObject.SetActive(false);
            GameObject.FindGameObjectWithTag("PlayBtn").GetComponent<Button>().interactable = false;
        }
        else
        {
            PlayerPrefs.SetInt("selectedCar", currentCar);
            carPricePanel.SetActive(false);
            colors.parent.parent.gameObject.SetActive(true);
            wheels.parent.parent.gameObject.SetActive(true);
            upgrades.parent.parent.gameObject.SetActive(true);
            GameObject.FindGameObjectWithTag("PlayBtn").GetComponent<Button>().interactable = true;
            SetDefaultWheels();
            SetDefaultUpgrades();
            if (!carManager.vehicles[currentCar].Textured)
            {
                colors.parent.parent.gameObject.GetComponent<Button>().interactable = true;
                SetDefaultColors();
            }
            else
            {
                colors.parent.gameObject.SetActive(false);
                colors.parent.parent.gameObject.GetComponent<Button>().interactable = false;
            }
        }

    }

    /// <summary>
    /// Mirror of OnRightClick that steps one car back; the same locked and unlocked branches apply.
    /// </summary>
    public void OnLeftClick()
    {
        carBought = false;
        currentCar--;
        carPricePanel.transform.Find("BuyBtn").GetComponent<Button>().onClick.RemoveAllListeners();
        PlayerPrefs.SetInt("currentCar", currentCar);
        cars.gameObject.transform.GetChild(prevCarId).gameObject.SetActive(false);
        cars.transform.GetChild(PlayerPrefs.GetInt("currentCar")).gameObject.SetActive(true);
        prevCarId = currentCar;
        carStatsManager.SetSliderSettings();
        if (carManager.vehicles[PlayerPrefs.GetInt("currentCar")].Price > 0)
        {
            carPricePanel.transform.Find("Image/Text").GetComponent<Text>().text = carManager.vehicles[PlayerPrefs.GetInt("currentCar")].Price.ToString();
            carPricePanel.SetActive(true);
            carPricePanel.transform.Find("BuyBtn").GetComponent<Button>().onClick.AddListener(() => { PromptToBuyCar("BU ARACI " + carManager.vehicles[PlayerPrefs.GetInt("currentCar")].Price + " PARAYA AÇMAK İSTİYOR MUSUNUZ?"); });
            colors.parent.parent.gameObject.SetActive(false);
            wheels.parent.parent.gameObject.SetActive(false);
            upgrades.parent.parent.gameObject.SetActive(false);
            GameObject.FindGameObjectWithTag("PlayBtn").GetComponent<Button>().interactable = false;
        }
        else
        {
            PlayerPrefs.SetInt("selectedCar", currentCar);
            carPricePanel.SetActive(false);
            colors.parent.parent.gameObject.SetActive(true);
            wheels.parent.parent.gameObject.SetActive(true);
            upgrades.parent.parent.gameObject.SetActive(true);
            GameObject.FindGameObjectWithTag("PlayBtn").GetComponent<Button>().interactable = true;
            SetDefaultWheels();
            SetDefaultUpgrades();
            if (!carManager.vehicles[currentCar].Textured)
            {
                colors.parent.parent.gameObject.GetComponent<Button>().interactable = true;
                SetDefaultColors();
            }
            else
            {
                colors.parent.gameObject.SetActive(false);
                colors.parent.parent.gameObject.GetComponent<Button>().interactable = false;
            }
        }
    }

    /// <summary>
    /// Replaces the price panel with the confirm dialog. Yes and No listeners are added on each
    /// call; No is cleared first, while CancelBuy and PromptToAdClick clear the Yes button's.
    /// </summary>
    void PromptToBuyCar(string text)
    {
        carPricePanel.SetActive(false);
        buyPanel.SetActive(true);
        buyPanel.transform.Find("Image/Text").GetComponent<Text>().text = text;
        buyPanel.transform.Find("YesBtn").GetComponent<Button>().onClick.AddListener(() => { BuyCar(); });
        buyPanel.transform.Find("NoBtn").GetComponent<Button>().onClick.RemoveAllListeners();
        buyPanel.transform.Find("NoBtn").GetComponent<Button>().onClick.AddListener(() => { CancelBuy(); });
    }

    void BuyCar()
    {
        // Buys only when Price is at most the saved "totalMoney"; for example, a price of 500 with
        // 600 saved leaves 100. The purchase is stored as "Car<index>Price" = 0 and the in-memory
        // Price is zeroed, so later arrow clicks take the unlocked branch.
        if (carManager.vehicles[PlayerPrefs.GetInt("currentCar")].Price <= PlayerPrefs.GetInt("totalMoney"))
        {
            PlayerPrefs.SetInt("Car" + PlayerPrefs.GetInt("currentCar") + "Price", 0);
            PlayerPrefs.SetInt("totalMoney", PlayerPrefs.GetInt("totalMoney") - carManager.vehicles[PlayerPrefs.GetInt("currentCar")].Price);
            carManager.vehicles[PlayerPrefs.GetInt("currentCar")].Price = 0;
            PlayerPrefs.SetInt("selectedCar", currentCar);
            colors.parent.parent.gameObject.SetActive(true);
            wheels.parent.parent.gameObject.SetActive(true);
            upgrades.parent.parent.gameObject.SetActive(true);
            GameObject.FindGameObjectWithTag("PlayBtn").GetComponent<Button>().interactable = true;
            SetDefaultWheels();
            SetDefaultUpgrades();

            if (!carManager.vehicles[currentCar].Textured)
            {
                colors.parent.parent.gameObject.GetComponent<Button>().interactable = true;
                SetDefaultColors();
            }
            else
            {
                colors.parent.gameObject.SetActive(false);
                colors.parent.parent.gameObject.GetComponent<Button>().interactable = false;
            }
            // carBought is set before CancelBuy so that the price panel stays hidden.
            carBought = true;
            CancelBuy();
            ShowWinPanel("TEBRİKLER, ARABAYI AÇTINIZ.");
        }
        else
        {
            // Without enough money the dialog stays open and its Yes button is rewired to the
            // video offer.
            PromptToAdClick("BU ARABAYI AÇTIRMAK İÇİN YETERLİ MİKTARDA PARA YOK. SPONSOR VİDEOYU İZLEYEREK 250 PARA KAZANMAK İSTER MİSİNİZ?");
        }
    }

    void PromptToAdClick(string text)
    {
        // Only Yes is rewired; the No listener from PromptToBuyCar still cancels.
        buyPanel.transform.Find("YesBtn").GetComponent<Button>().onClick.RemoveAllListeners();
        buyPanel.transform.Find("Image/Text").GetComponent<Text>().text = text;
        buyPanel.transform.Find("YesBtn").GetComponent<Button>().onClick.AddListener(() => { ShowVideoAds(); });
    }

    void ShowVideoAds()
    {
        if (Advertisement.IsReady(zoneId))
        {
            Advertisement.Show(zoneId, new ShowOptions { resultCallback = result => OnVideoFinished(result == ShowResult.Finished) });
        }
    }

    /// <summary>
    /// Refreshes the money text, closes the confirm dialog and reopens the price panel unless the
    /// car was just bought.
    /// </summary>
    void CancelBuy()
    {
        RefreshTotalMoney();
        buyPanel.transform.Find("YesBtn").GetComponent<Button>().onClick.RemoveAllListeners();
        buyPanel.SetActive(false);
        if (!carBought)
        {
            carPricePanel.SetActive(true);
        }
        else
        {
            carPricePanel.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the result message; its Yes button closes the panel and restores the price panel state
    /// through ActivatePricePanel.
    /// </summary>
    void ShowWinPanel(string text)
    {
        winPanel.transform.Find("Image/Text").GetComponent<Text>().text = text;
        winPanel.SetActive(true);
        winPanel.transform.Find("YesBtn").GetComponent<Button>().onClick.RemoveAllListeners();
        winPanel.transform.Find("YesBtn").GetComponent<Button>().onClick.AddListener(() => { ActivatePricePanel(); });
    }

    void ActivatePricePanel()
    {
        if (!carBought)
        {
            carPricePanel.SetActive(true);
        }
        else
        {
            carPricePanel.SetActive(false);
        }
        winPanel.SetActive(false);
    }

    /// <summary>
    /// GameObject.Find only returns active objects, so an active object named "TotalMoney" must be
    /// in the scene.
    /// </summary>
    void RefreshTotalMoney()
    {
        GameObject.Find("TotalMoney").GetComponent<Text>().text = PlayerPrefs.GetInt("totalMoney").ToString();
    }

    /// <summary>
    /// Moves the object tagged ColorBorder under the swatch whose colorId matches the current car's
    /// saved colour, then applies that swatch to the car and lets every swatch refresh its price
    /// badge. Nothing happens when no ColorBorder object is active.
    /// </summary>
    public void SetDefaultColors()
    {
        if (GameObject.FindGameObjectWithTag("ColorBorder") != null)
        {
            foreach (Transform col in colors)
            {
                if (col.gameObject.GetComponent<ColorPick>().colorId == carManager.vehicles[PlayerPrefs.GetInt("currentCar")].Colors.colorId)
                {
                    tempCol = col; break;
                }
            }
            GameObject.FindGameObjectWithTag("ColorBorder").transform.parent = tempCol;
            // Resets the child named Border to the centre of the chosen swatch.
            tempCol.Find("Border").localPosition = new Vector3(0, 0, 0);
            carManager.vehicles[PlayerPrefs.GetInt("currentCar")].Colors = tempCol.GetComponent<ColorPick>();
            carManager.vehicles[PlayerPrefs.GetInt("currentCar")].SetCarColor(tempCol.GetComponent<ColorPick>());
            foreach (Transform col in colors)
            {
                col.gameObject.GetComponent<ColorPick>().RefreshColor();
            }
        }
    }

    /// <summary>
    /// Same steps as SetDefaultColors, applied to the wheel swatches and the object tagged
    /// WheelBorder, matching on wheelId.
    /// </summary>
    void SetDefaultWheels()
    {
        if (GameObject.FindGameObjectWithTag("WheelBorder") != null)
        {
            foreach (Transform tire in wheels)
            {
                if (tire.gameObject.GetComponent<wheel>().wheelId == carManager.vehicles[PlayerPrefs.GetInt("currentCar")].Wheels.wheelId)
                {
                    tempTire = tire; break;
                }
            }
            GameObject.FindGameObjectWithTag("WheelBorder").transform.parent = tempTire;
            tempTire.Find("Border").localPosition = new Vector3(0, 0, 0);
            carManager.vehicles[PlayerPrefs.GetInt("currentCar")].Wheels = tempTire.GetComponent<wheel>();
            carManager.vehicles[PlayerPrefs.GetInt("currentCar")].SetCarWheel(tempTire.GetComponent<wheel>());

            foreach (Transform tire in wheels)
            {
                tire.gameObject.GetComponent<wheel>().RefresWheel();
            }
        }
    }

    /// <summary>
    /// Asks every child of upgrades to refresh its Upgrade component; no car index is passed.
    /// </summary>
    void SetDefaultUpgrades()
    {
        foreach (Transform upgrade in upgrades)
        {
            upgrade.gameObject.GetComponent<Upgrade>().RefreshUpgrades();
        }
    }

    /// <summary>
    /// Saves the shown car as selectedCar before loading the road and mode scene. Play is only
    /// interactable for unlocked cars.
    /// </summary>
    public void OnStartClick()
    {
        PlayerPrefs.SetInt("selectedCar", currentCar);
        Application.LoadLevel("RoadAndModeSelect");
    }

    /// <summary>
    /// Each tab handler stores the open page per car as "Car&lt;index&gt;Page" (0 colours, 1
    /// wheels, 2 upgrades), sets the matching CarPg on the vehicle, reselects its default and
    /// refreshes the stats.
    /// </summary>
    public void OnTiresClick()
    {
        PlayerPrefs.SetInt("Car" + PlayerPrefs.GetInt("currentCar") + "Page", 1);
        OpenTiresPage();
        carManager.vehicles[PlayerPrefs.GetInt("currentCar")].CarPg = Vehicle.CarPage.onWheelPage;
        SetDefaultWheels();
        carStatsManager.SetSliderSettings();
    }

    public void OnColorsClick()
    {
        PlayerPrefs.SetInt("Car" + PlayerPrefs.GetInt("currentCar") + "Page", 0);
        OpenColorsPage();
        carManager.vehicles[PlayerPrefs.GetInt("currentCar")].CarPg = Vehicle.CarPage.onColorPage;
        SetDefaultColors();
        carStatsManager.SetSliderSettings();
    }

    public void OnUpgradesClick()
    {
        PlayerPrefs.SetInt("Car" + PlayerPrefs.GetInt("currentCar") + "Page", 2);
        OpenUpgradesPage();
        carManager.vehicles[PlayerPrefs.GetInt("currentCar")].CarPg = Vehicle.CarPage.onUpgradePage;
        print("Current car is " + PlayerPrefs.GetInt("currentCar"));
        SetDefaultUpgrades();
        carStatsManager.SetSliderSettings();
    }

    /// <summary>
    /// A colour or wheel swatch's Button passes the swatch. One the current car lacks is bought first
    /// when "totalMoney" covers its price; then it becomes the car's colour or wheel.
    /// </summary>
    public void OnSwatchClick(GameObject swatch)
    {
        ColorPick color = swatch.GetComponent<ColorPick>();
        wheel tire = swatch.GetComponent<wheel>();
        if (color != null && OwnSwatch(ref color.availableCarIds, color.price, "CarsForColor" + color.colorId))
        {
            carManager.vehicles[currentCar].Colors = color;
            SetDefaultColors();
        }
        else if (tire != null && OwnSwatch(ref tire.availableCarIds, tire.price, "CarsForWheel" + tire.wheelId))
        {
            carManager.vehicles[currentCar].Wheels = tire;
            SetDefaultWheels();
        }
    }

    /// <summary>
    /// True when the current car has the swatch or has just bought it; a buy adds the car to its list,
    /// saved under key.
    /// </summary>
    bool OwnSwatch(ref int[] carIds, int price, string key)
    {
        if (System.Array.IndexOf(carIds, currentCar) != -1)
        {
            return true;
        }
        if (price > PlayerPrefs.GetInt("totalMoney"))
        {
            return false;
        }
        PlayerPrefs.SetInt("totalMoney", PlayerPrefs.GetInt("totalMoney") - price);
        System.Array.Resize(ref carIds, carIds.Length + 1);
        carIds[carIds.Length - 1] = currentCar;
        PlayerPrefsX.SetIntArray(key, carIds);
        RefreshTotalMoney();
        return true;
    }

    /// <summary>
    /// Each Open*Page method shows one page, disables its own tab button and enables the others.
    /// The colour tab is only re-enabled for untextured cars.
    /// </summary>
    void OpenTiresPage()
    {
        wheels.parent.gameObject.SetActive(true);
        colors.parent.gameObject.SetActive(false);
        upgrades.parent.gameObject.SetActive(false);
        wheels.parent.parent.GetComponent<Button>().interactable = false;
        if (!carManager.vehicles[currentCar].Textured)
        {
            colors.parent.parent.GetComponent<Button>().interactable = true;
        }
        upgrades.parent.parent.GetComponent<Button>().interactable = true;
    }

    void OpenColorsPage()
    {
        wheels.parent.gameObject.SetActive(false);
        colors.parent.gameObject.SetActive(true);
        upgrades.parent.gameObject.SetActive(false);
        wheels.parent.parent.GetComponent<Button>().interactable = true;
        colors.parent.parent.GetComponent<Button>().interactable = false;
        upgrades.parent.parent.GetComponent<Button>().interactable = true;
    }

    void OpenUpgradesPage()
    {
        wheels.parent.gameObject.SetActive(false);
        colors.parent.gameObject.SetActive(false);
        upgrades.parent.gameObject.SetActive(true);
        wheels.parent.parent.GetComponent<Button>().interactable = true;
        if (!carManager.vehicles[currentCar].Textured)
        {
            colors.parent.parent.GetComponent<Button>().interactable = true;
        }
        upgrades.parent.parent.GetComponent<Button>().interactable = false;
    }
}
