/*
 * Drives the main menu's three sliding screens and their side panels. Button handlers choose the
 * content, point a ScrollRect at it and raise a slide flag. FixedUpdate then moves the menu
 * RectTransforms at 625 units per second until an anchored x limit is reached, and clears the
 * flag. The shared InfoPanel is reopened by RefreshInfoPanel and closed by CloseInformationPanel
 * with a delayed CloseInfo. Purchase, sound, music and controller prompts go through
 * Message.ShowResultMessage, whose case Message acts on later. Truck ownership checks come from
 * the TruckShop singleton and a FirstTruckBuy PlayerPrefs key.
 */
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TapjoyUnity;

public class UIController : MonoBehaviour
{
    public Text MenuName;
    public RectTransform MainMenu;
    public RectTransform SecondMenu;
    public RectTransform ThirdMenu;
    public GameObject bottomRect;

    /// <summary>
    /// The screen moved by the back slides. BackTransform and SecondBackTransform set it, and
    /// FixedUpdate moves it and reads its position to know when to stop.
    /// </summary>
    RectTransform newtransform;
    RectTransform thirdtransform;

    /// <summary>
    /// Each flag runs one slide in FixedUpdate. startMoveanim and thirdMoveanim move screens left
    /// toward the next level, and startbackAnim and thirdbackAnim move them right.
    /// </summary>
    bool startMoveanim;
    bool thirdMoveanim;
    bool startbackAnim;
    bool thirdbackAnim;
    bool bottomAnim;

    /// <summary>
    /// FixedUpdate hides AllContainers when startbackAnim ends and AllThirdContainers when
    /// thirdbackAnim ends. ShutDownBottomPanels hides AllBottomBars.
    /// </summary>
    public GameObject[] AllContainers;
    public GameObject[] AllThirdContainers;
    public GameObject[] AllBottomBars;
    public GameObject[] AllServicesItems;
    public GameObject[] AllGarageItems;
    public GameObject[] AllUpgradeButtons;
    public GameObject[] AllTruckPanels;

    public GameObject InfoPanel;
    public GameObject ShopItem;
    public GameObject ServicesPanel;
    public GameObject GaragePanel;
    public GameObject PointsPanel;
    public GameObject TruckPanel;
    public GameObject TruckInfoPanel;
    public GameObject WheelInfoPanel;
    public GameObject RaceInfoPanel;
    public GameObject DailyBonusInfoPanel;
    public GameObject MileStonePanel;
    public GameObject CareerInfoPanel;
    public GameObject CareerPanel;
    private GameObject selectedButton;

    public GameObject MainMenuCanvas;

    /// <summary>
    /// Must hold at least one entry, since handlers read index 0 and Length-1 directly. Handlers
    /// switch the AndroidBackButton components on these entries as screens change, so Escape acts
    /// on the screen in view.
    /// </summary>
    public GameObject[] AndroidBackButtons;
    public Text AISliderSpeedtext;
    public Text TorqueSpeedtext;

    /// <summary>
    /// Parsed from hex strings in Start. GarageColor tints GarageColorPanels when the garage opens,
    /// and MenuGray restores them on going back.
    /// </summary>
    Color MenuGray;
    Color GarageColor;

    public GameObject[] GarageColorPanels;

    GameObject TJ_Btn;

    public void Start()
    {
        ColorUtility.TryParseHtmlString("#CACACAFF", out MenuGray);

        ColorUtility.TryParseHtmlString("#D6B560FF", out GarageColor);
    }

    /// <summary>
    /// Formats with at least three digits and rounds the fraction. For example, 7 becomes 007, 45.6
    /// becomes 046 and 1234 stays 1234.
    /// </summary>
    public void SliderSpeedTexrChange(Slider _speedAI)
    {
        AISliderSpeedtext.text = _speedAI.value.ToString("000");
    }

    public void TorqueSpeedTexrChange(Slider _torqueAI)
    {
        TorqueSpeedtext.text = _torqueAI.value.ToString("000");
    }

    public void DisableGameOBject(GameObject _obj)
    {
        _obj.SetActive(false);
    }

    public void EnableGameOBject(GameObject _obj)
    {
        _obj.SetActive(true);
    }

    public void EnableTapjoyButton(GameObject _obj)
    {
        _obj.SetActive(true);
    }

    public void EnableTJOBject(GameObject _obj)
    {
        _obj.SetActive(true);
    }

    /// <summary>
    /// Keeps the given button in TJ_Btn and shows an initializing notice with only an OK button.
    /// DisableTJ_Btn just closes that notice again.
    /// </summary>
    public void TabjoyButtonDisable(GameObject obj)
    {
        TJ_Btn = obj;
        Message.instance.AppearMessage("Initializing Tapjoy...");
    }

    void DisableTJ_Btn()
    {
        Message.instance.CloseMessageBox();
    }

    public void SpendCurrency()
    {
    }

    /// <summary>
    /// Opens a second-level screen only once a first truck is owned. Otherwise it shows the
    /// FirstBuyTruck prompt, whose confirm in Message opens the shop and then the truck screen.
    /// </summary>
    public void FirstShopMenuTransform(GameObject _secondMenu)
    {
        // The garage screen is recognised by its exact GameObject name, so renaming it in the
        // scene stops the garage tint.
        if (_secondMenu.gameObject.name == "GarageController")
        {
            foreach (var items in GarageColorPanels)
            {
                items.GetComponent<Image>().color = GarageColor;
            }
        }
        // Turns off the main menu's back handler while the second screen is in view. BackTransform
        // turns it back on.
        AndroidBackButtons[0].GetComponent<AndroidBackButton>().enabled = false;
        MonoSingleton<SoundManager>.Instance.PlaySoundFx(MonoSingleton<SoundManager>.Instance._buttonClick);
        if (!MonoSingleton<TruckShop>.Instance.FirstTruckBuy())
        {
            ShutDownBottomPanels();
            Message.instance.ShowResultMessage("Please go to shop and purchase a Truck", MessageboxCase.FirstBuyTruck);
        }
        else
        {
            ShutDownBottomPanels();
            Message.instance.CloseMessageBox();
            _secondMenu.SetActive(true);
            // The ScrollRect is pointed at the new content before the flag is raised. FixedUpdate
            // then slides all three screens left until SecondMenu's anchored x reaches 0 or less.
            SecondMenu.GetComponent<ScrollRect>().content = _secondMenu.GetComponent<RectTransform>();
            startMoveanim = true;
        }
    }

    /// <summary>
    /// Same as the owned-truck branch of FirstShopMenuTransform, but with no ownership check and no
    /// garage tint, and it sets the title to SHOP.
    /// </summary>
    public void ShopButton(GameObject _secondMenu)
    {
        AndroidBackButtons[0].GetComponent<AndroidBackButton>().enabled = false;
        MonoSingleton<SoundManager>.Instance.PlaySoundFx(MonoSingleton<SoundManager>.Instance._buttonClick);
        ShutDownBottomPanels();
        Message.instance.CloseMessageBox();
        _secondMenu.SetActive(true);
        SecondMenu.GetComponent<ScrollRect>().content = _secondMenu.GetComponent<RectTransform>();
        startMoveanim = true;
        MenuName.text = "SHOP";
    }

    public void ThirdShopMenuTransform(GameObject _thirdMenu)
    {
        // Every back handler is turned off and then only the last one is turned back on, so Escape
        // acts on the third screen alone.
        foreach (var items in AndroidBackButtons)
        {
            items.GetComponent<AndroidBackButton>().enabled  =false;
        }
        AndroidBackButtons[AndroidBackButtons.Length-1].GetComponent<AndroidBackButton>().enabled = true;
        MonoSingleton<SoundManager>.Instance.PlaySoundFx(MonoSingleton<SoundManager>.Instance._buttonClick);
        Message.instance.CloseMessageBox();
        ShutDownPanels();
        TruckPanel.SetActive(true);
        _thirdMenu.SetActive(true);
        ShutDownBottomPanels();
        // Schedules the info panel to close 1.5 s from now. A RefreshInfoPanel before then cancels
        // that pending CloseInfo.
        CloseInformationPanel(1.5f);

        // CheckWheel runs only once the FirstTruckBuy key exists in PlayerPrefs.
        if (PlayerPrefs.HasKey("FirstTruckBuy"))
        {
            MonoSingleton<TruckShop>.Instance.CheckWheel();
        }
        ThirdMenu.GetComponent<ScrollRect>().content = _thirdMenu.GetComponent<RectTransform>();
        // FixedUpdate slides ThirdMenu and SecondMenu left until ThirdMenu's anchored x is at most
        // 0.
        thirdMoveanim = true;
    }

   /// <summary>
   /// Returns from the second screen to the main menu. It restores the gray panel tint, turns the
   /// main back handler on, starts the right slide, moves the menu camera to position 0 and closes
   /// the info panel after 1.5 s.
   /// </summary>
   public  void BackTransform( RectTransform _thistransform)
    {
        foreach (var items in GarageColorPanels)
        {
            items.GetComponent<Image>().color = MenuGray;
            
        }
        AndroidBackButtons[0].GetComponent<AndroidBackButton>().enabled = true;
        if (_thistransform.gameObject.name == "SecondScrollRect")
        {
            AndroidBackButtons[0].GetComponent<AndroidBackButton>().enabled = true;
        }
        MonoSingleton<SoundManager>.Instance.PlaySoundFx(MonoSingleton<SoundManager>.Instance._buttonClick);
        // newtransform is assigned before startbackAnim is raised, because FixedUpdate moves and
        // measures it as soon as the flag is set.
        newtransform = _thistransform;
        startbackAnim = true;
        ShutDownPanels();
        Message.instance.CloseMessageBox();

        if (PlayerPrefs.HasKey("FirstTruckBuy"))
        {
            MonoSingleton<TruckShop>.Instance.CheckWheel();
        }
        MonoSingleton<MenuCameraPositions>.Instance.ChangePosition(0);
        CloseInformationPanel(1.5f);
    }

    /// <summary>
    /// Raises IsClose at once and deactivates the panel after _time seconds. Leaving a screen
    /// passes 1.5 s, and switching bottom bars passes 0.1 s.
    /// </summary>
    public void CloseInformationPanel(float _time)
    {
        InfoPanel.GetComponent<Animator>().SetBool("IsClose", true);
        Invoke("CloseInfo", _time);
    }

    /// <summary>
    /// Hides the side panels before another one opens. TruckPanel and InfoPanel are not in this
    /// list, so they keep whatever state other handlers gave them.
    /// </summary>
    void ShutDownPanels()
    {
        ShopItem.SetActive(false);
        ServicesPanel.SetActive(false);
        GaragePanel.SetActive(false);
        PointsPanel.SetActive(false);
        TruckInfoPanel.SetActive(false);
        RaceInfoPanel.SetActive(false);
        WheelInfoPanel.SetActive(false);
        DailyBonusInfoPanel.SetActive(false);
        MileStonePanel.SetActive(false);
        CareerInfoPanel.SetActive(false);
        CareerPanel.SetActive(false);
    }

    /// <summary>
    /// Returns from the third screen to the second. It turns every back handler on except index 0,
    /// hides all truck panels and shop trucks, and rechecks ownership and wheels once a first truck
    /// was bought.
    /// </summary>
    public void SecondBackTransform(RectTransform _thistransform)
    {
        foreach (var items in AndroidBackButtons)
        {
            items.GetComponent<AndroidBackButton>().enabled = true;
        }
        AndroidBackButtons[0].GetComponent<AndroidBackButton>().enabled = false;
        MonoSingleton<SoundManager>.Instance.PlaySoundFx(MonoSingleton<SoundManager>.Instance._buttonClick);
        ShutDownPanels();
        Message.instance.CloseMessageBox();
        newtransform = _thistransform;
        // FixedUpdate moves newtransform and SecondMenu right until newtransform's anchored x
        // reaches 125 or more.
        thirdbackAnim = true;

        foreach (var items in AllTruckPanels)
        {
            items.SetActive(false);
        }

        MonoSingleton<TruckShop>.Instance.DisableAllTrucks();

        if (PlayerPrefs.HasKey("FirstTruckBuy"))
        {
            MonoSingleton<TruckShop>.Instance.CheckTruckBought();
            MonoSingleton<TruckShop>.Instance.CheckWheel();
        }
        ShutDownBottomPanels();
        CloseInformationPanel(1.5f);
    }

    void CloseInfo()
    {
        InfoPanel.SetActive(false);
    }

    /// <summary>
    /// Swaps the bottom bar under the menu. It uses the same first-truck guard as
    /// FirstShopMenuTransform and shows the FirstBuyTruck prompt when no truck is owned.
    /// </summary>
    public void MoveBotombAR(GameObject thisBar)
    {

        if (!MonoSingleton<TruckShop>.Instance.FirstTruckBuy())
        {
            ShutDownBottomPanels();
            Message.instance.ShowResultMessage("Please go to shop and purchase a Truck", MessageboxCase.FirstBuyTruck);
        }
        else
        {
            Message.instance.CloseMessageBox();
            ShutDownBottomPanels();
            ShutDownPanels();
            thisBar.gameObject.SetActive(true);
            bottomRect.GetComponent<ScrollRect>().content = thisBar.GetComponent<RectTransform>();
            // Makes the new bar the EventSystem's current selection.
            EventSystem.current.SetSelectedGameObject(thisBar);
            // Here the info panel closes after 0.1 s, not the 1.5 s used when leaving a screen.
            CloseInformationPanel(0.1f);
            MonoSingleton<TruckShop>.Instance.CheckWheel();
        }
    }

    /// <summary>
    /// Same as the owned branch of MoveBotombAR, but with no ownership check, no ShutDownPanels and
    /// no CheckWheel.
    /// </summary>
    public void TruckBottomBar(GameObject thisBar)
    {
        Message.instance.CloseMessageBox();
        ShutDownBottomPanels();
        thisBar.gameObject.SetActive(true);
        bottomRect.GetComponent<ScrollRect>().content = thisBar.GetComponent<RectTransform>();
        EventSystem.current.SetSelectedGameObject(thisBar);
        CloseInformationPanel(0.1f);
    }

    /// <summary>
    /// The panel openers hide the other side panels first, then turn their own panel on and restart
    /// InfoPanel.
    /// </summary>
    public void OpenDailyBonusPanel()
    {
        ShutDownPanels();
        DailyBonusInfoPanel.SetActive(true);
        RefreshInfoPanel();
    }

    public void OpenMileStones()
    {
        ShutDownPanels();
        MileStonePanel.SetActive(true);
        RefreshInfoPanel();
    }

    /// <summary>
    /// Maps tier index 0 to 4 onto the five points purchase cases. For example, 2 asks about 16300
    /// points at $4.99, and Message stores amount 16300 and usdd 4.99. Any other id only closes the
    /// box.
    /// </summary>
    public void OpenPointsInfo(int _id)
    {
        MonoSingleton<SoundManager>.Instance.PlaySoundFx(MonoSingleton<SoundManager>.Instance._buttonClick);
        Message.instance.CloseMessageBox();
        switch (_id)
        {
            case 0:
                Message.instance.ShowResultMessage("Are you sure you want to buy 3100 points for $0.99", MessageboxCase.IAP3100);
                break;
            case 1:
                Message.instance.ShowResultMessage("Are you sure you want to buy 6800 points for $1.99", MessageboxCase.IAP6800);
                break;
            case 2:
                Message.instance.ShowResultMessage("Are you sure you want to buy 16300 points for $4.99", MessageboxCase.IAP16300);
                break;
            case 3:
                Message.instance.ShowResultMessage("Are you sure you want to buy 34500 points for $9.99", MessageboxCase.IAP34500);
                break;
            case 4:
                Message.instance.ShowResultMessage("Are you sure you want to buy 85000 points for $19.99", MessageboxCase.IAP85000);
                break;
        }
    }

    public void buyThreeTrucks()
    {
      Message.instance.ShowResultMessage("Are you sure you want to buy 3 Truck Deal for <b>$4.99</b> \n This purchase will unlock the following trucks: <b>Thunder Tear </b>, <b> Country Boy </b>, and <b>Dominance</b>", MessageboxCase.IAP3Trucks);
    }

    public void buyTurbo()
    {
      Message.instance.ShowResultMessage("Are you sure you want to buy the <b>Turbo</b> for <b>$0.99</b>?", MessageboxCase.IAPTurbo);
    }

    /// <summary>
    /// Shows the three-truck offer button only while Check3Trucks returns false. If it returns
    /// true, the button is left as it was.
    /// </summary>
    public void EnableTrauckIAPButton(GameObject _TruckIAP)
    {
        if (!MonoSingleton<TruckShop>.Instance.Check3Trucks())
        {
            _TruckIAP.SetActive(true);
        }
    }

    /// <summary>
    /// The panel is turned off before RefreshInfoPanel and on again after it, so it is re-enabled
    /// even when already open. _id is 1-based, so button 1 reads race type and victory data at
    /// index 0.
    /// </summary>
    public void RaceInfoPanelOpen(int _id)
    {
        MonoSingleton<SoundManager>.Instance.PlaySoundFx(MonoSingleton<SoundManager>.Instance._buttonClick);
        RaceInfoPanel.SetActive(false);
        RefreshInfoPanel();
        RaceInfoPanel.SetActive(true);
        MonoSingleton<RaceInventory>.Instance.GetRaceType(_id-1);
        MonoSingleton<GameManager>.Instance.OpenVictory(_id-1);
        Debug.Log(_id);
    }

    /// <summary>
    /// Opens the career panel and has CareerManager build the map for the given career id. The info
    /// panel is not refreshed here.
    /// </summary>
    public void CareerInfoPanelOpen(int CareerId)
    {
        CareerPanel.SetActive(true);
        MonoSingleton<CareerManager>.Instance.OpenCareerMap(CareerId);
    }
    public void OpenCreerRacePanel()
    {
        MonoSingleton<SoundManager>.Instance.PlaySoundFx(MonoSingleton<SoundManager>.Instance._buttonClick);
        CareerInfoPanel.SetActive(false);
        RefreshInfoPanel();
        CareerInfoPanel.SetActive(true);
    }

    /// <summary>
    /// Hides every entry in AllServicesItems, then shows only the chosen service item inside
    /// ServicesPanel.
    /// </summary>
    public void OpenServiceItem(GameObject _services)
    {
        MonoSingleton<SoundManager>.Instance.PlaySoundFx(MonoSingleton<SoundManager>.Instance._buttonClick);
        foreach (GameObject items in AllServicesItems)
        {
            items.SetActive(false);
        }
        ServicesPanel.SetActive(true);
        RefreshInfoPanel();
        _services.SetActive(true);
    }

    public void OpenSuspensionItems(GameObject _Slider)
    {
        MonoSingleton<SoundManager>.Instance.PlaySoundFx(MonoSingleton<SoundManager>.Instance._buttonClick);
        // If no suspension is available, a plain notice is shown instead. Otherwise the camera
        // moves to position 1 and the part label shows the slider object's name.
        if (MonoSingleton<TruckShop>.Instance.IsSuspensionAvailabke())
        {

            foreach (GameObject items in AllGarageItems)
            {
                items.SetActive(false);
            }
            MonoSingleton<MenuCameraPositions>.Instance.ChangePosition(1);
            GaragePanel.SetActive(true);
            RefreshInfoPanel();
            _Slider.SetActive(true);
            MonoSingleton<TruckShop>.Instance.PartName.text = _Slider.name;

        }
        else
        {

            Message.instance.AppearMessage("Buy Suspension");
        }
    }

    /// <summary>
    /// Each slider is matched by its exact GameObject name and opens only if TruckShop reports that
    /// part unlocked. A name that matches none of the four, or a locked part, changes nothing
    /// beyond the click sound.
    /// </summary>
    public void OpenGearItems(GameObject _Slider)
    {
        MonoSingleton<SoundManager>.Instance.PlaySoundFx(MonoSingleton<SoundManager>.Instance._buttonClick);
        if (_Slider.name == "ENGINE RPM" && MonoSingleton<TruckShop>.Instance.UnlockGarageItems(TruckShop.UnlockItems.RPM))
        {
            SetupGearEngine();
            _Slider.SetActive(true);
            MonoSingleton<TruckShop>.Instance.PartName.text = _Slider.name;

        }
        if (_Slider.name == "FINAL DRIVE" && MonoSingleton<TruckShop>.Instance.UnlockGarageItems(TruckShop.UnlockItems.FinalGearRatio))
        {

            SetupGearEngine();
            _Slider.SetActive(true);
            MonoSingleton<TruckShop>.Instance.PartName.text = _Slider.name;
        }
        if (_Slider.name == "SHIFT" && MonoSingleton<TruckShop>.Instance.UnlockGarageItems(TruckShop.UnlockItems.ShiftDuration))
        {

            SetupGearEngine();
            _Slider.SetActive(true);
            MonoSingleton<TruckShop>.Instance.PartName.text = _Slider.name;
        }

        if (_Slider.name == "SHIFT UP RPM" && MonoSingleton<TruckShop>.Instance.UnlockGarageItems(TruckShop.UnlockItems.ShiftUpRPM))
        {

            SetupGearEngine();
            _Slider.SetActive(true);
            MonoSingleton<TruckShop>.Instance.PartName.text = _Slider.name;
        }
    }

    /// <summary>
    /// Shared setup for every gear slider: it hides all garage items, shows the garage panel, moves
    /// the camera to position 1 and restarts the info panel.
    /// </summary>
    void SetupGearEngine()
    {

        foreach (GameObject items in AllGarageItems)
        {
            items.SetActive(false);
        }
        GaragePanel.SetActive(true);
        MonoSingleton<MenuCameraPositions>.Instance.ChangePosition(1);
        RefreshInfoPanel();

    }

    /// <summary>
    /// Hides every upgrade button and the points panel, then shows the shop item panel with only
    /// the chosen category active.
    /// </summary>
    public void OpenShopItem(GameObject _Categorybtn)
    {


        MonoSingleton<SoundManager>.Instance.PlaySoundFx(MonoSingleton<SoundManager>.Instance._buttonClick);

        foreach (GameObject items in AllUpgradeButtons)
        {
            items.SetActive(false);
        }
        PointsPanel.SetActive(false);
        ShopItem.SetActive(true);
        RefreshInfoPanel();
        _Categorybtn.SetActive(true);
    }

    /// <summary>
    /// TruckShop fills the wheel details for the given id before the panel is shown and refreshed.
    /// </summary>
    public void ShowWheelsInfo(int id)
    {
        MonoSingleton<SoundManager>.Instance.PlaySoundFx(MonoSingleton<SoundManager>.Instance._buttonClick);
        foreach (GameObject items in AllUpgradeButtons)
        {
            items.SetActive(false);
        }

        MonoSingleton<TruckShop>.Instance.GetWheelInformation(id);
        WheelInfoPanel.SetActive(true);
        RefreshInfoPanel();
    }

    /// <summary>
    /// TruckShop loads the truck details for the id before TruckPanel and TruckInfoPanel are shown.
    /// </summary>
    public void ShowTruckInfo(int _id)
    {
        MonoSingleton<SoundManager>.Instance.PlaySoundFx(MonoSingleton<SoundManager>.Instance._buttonClick);
        foreach (GameObject items in AllUpgradeButtons)
        {
            items.SetActive(false);
        }

        MonoSingleton<TruckShop>.Instance.GetTruckInformation(_id);
        TruckPanel.SetActive(true);
        TruckInfoPanel.SetActive(true);
        RefreshInfoPanel();

    }

    public void ShutDownBottomPanels()
    {
        // Runs from 0 to Length-1 inclusive, so an empty array does nothing.
        for (int i = 0; i <= AllBottomBars.Length - 1; i++)
        {

            AllBottomBars[i].SetActive(false);
        }
    }

    /// <summary>
    /// Inside FixedUpdate, Time.deltaTime returns the fixed step, so each slide moves 125 × 5 = 625
    /// units per second. At Unity's default 0.02 s step, that is 12.5 units per step. The stop
    /// check comes after the move, so a screen can pass 0 or 125 by up to one step.
    /// </summary>
    private void FixedUpdate()
    {
        if (startMoveanim)
        {
          // All three screens move by the same amount, so they keep their spacing during the
          // slide.
          SecondMenu.transform.localPosition -= new Vector3(125, 0) * Time.deltaTime * 5;
            MainMenu.transform.localPosition -= new Vector3(125, 0) * Time.deltaTime * 5;
            ThirdMenu.transform.localPosition -= new Vector3(125, 0) * Time.deltaTime * 5;

            if (SecondMenu.GetComponent<RectTransform>().anchoredPosition.x <= 0)
            {

                startMoveanim = false;
            }
        }

        if (thirdMoveanim)
        {
            // Only ThirdMenu and SecondMenu move here, and MainMenu stays where the first slide
            // left it.
            ThirdMenu.transform.localPosition -= new Vector3(125, 0) * Time.deltaTime * 5;
            SecondMenu.transform.localPosition -= new Vector3(125, 0) * Time.deltaTime * 5;
            if (ThirdMenu.GetComponent<RectTransform>().anchoredPosition.x <= 0)
            {

                thirdMoveanim = false;
            }
        }

        // When this slide ends, every third-level container is hidden.
        if (thirdbackAnim)
        {
            newtransform.transform.localPosition += new Vector3(125, 0) * Time.deltaTime * 5;
            SecondMenu.transform.localPosition += new Vector3(125, 0) * Time.deltaTime * 5;
            if (newtransform.GetComponent<RectTransform>().anchoredPosition.x >= 125)
            {

                thirdbackAnim = false;
                for (int i = 0; i <= AllThirdContainers.Length - 1; i++)
                {

                    AllThirdContainers[i].SetActive(false);
                }
            }
        }

        // Moves newtransform together with MainMenu and ThirdMenu. When it stops, it hides
        // AllContainers and the bottom bars.
        if (startbackAnim)
        {

            newtransform.transform.localPosition += new Vector3(125, 0) * Time.deltaTime * 5;
            MainMenu.transform.localPosition += new Vector3(125, 0) * Time.deltaTime * 5;
            ThirdMenu.transform.localPosition += new Vector3(125, 0) * Time.deltaTime * 5;
            if (newtransform.GetComponent<RectTransform>().anchoredPosition.x >= 125)
            {

                startbackAnim = false;
                for (int i = 0; i <= AllContainers.Length - 1; i++)
                {

                    AllContainers[i].SetActive(false);
                }
                ShutDownBottomPanels();
            }
        }
 
    }
    /// <summary>
    /// The pending CloseInfo is cancelled first, or a close scheduled by CloseInformationPanel
    /// would hide the panel just reopened. Turning it off and on, then clearing IsClose, restarts
    /// it in the open state.
    /// </summary>
    public void RefreshInfoPanel()
    {
        if(Message.instance.MessageBox.activeSelf)
        {
            Message.instance.CloseMessageBox();
        }
        CancelInvoke("CloseInfo");
        InfoPanel.SetActive(false);
        InfoPanel.SetActive(true);
        InfoPanel.GetComponent<Animator>().SetBool("IsClose", false);
    }

    /// <summary>
    /// Whether the sound preference key exists picks the unmute wording. Either way, confirming
    /// calls MuteSound through Message.CheckCase.
    /// </summary>
    public void SoundMessage()
    {
        Message.instance.CloseMessageBox();
        if (PlayerPrefs.HasKey(SoundConst.SoundPlayerPref))
        {
            Message.instance.ShowResultMessage("Do you want to UnMute Sound?", MessageboxCase.Sound);
        }
        else
        {
            Message.instance.ShowResultMessage("Do you want to Mute Sound?", MessageboxCase.Sound);
        }
    }

    /// <summary>
    /// Same as SoundMessage, but it checks the music preference key, and confirming calls
    /// MuteMusic.
    /// </summary>
    public void MusicMessage()
    {
        Message.instance.CloseMessageBox();
        if (PlayerPrefs.HasKey(SoundConst.MusicPlayerPref))
        {
            Message.instance.ShowResultMessage("Do you want to UnMute Music?", MessageboxCase.Music);
        }
        else
        {
            Message.instance.ShowResultMessage("Do you want to Mute Music?", MessageboxCase.Music);
        }
    }

    /// <summary>
    /// On confirm, CheckCase only logs for the Tilt case.
    /// </summary>
    public void ControllerMessage()
    {
        Message.instance.ShowResultMessage("Is Joystick?", MessageboxCase.Tilt);
    }
    public void ChangeMenuText(string Text)
    {
        MenuName.text = Text;
    }
}
