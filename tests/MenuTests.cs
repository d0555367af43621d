/*
 * Each test starts with cleared saves, builds a fresh garage with a chosen cash balance and saved
 * car index, and calls Menu methods by name through Garage.Press. It then checks saved ints, which
 * strips are active, label texts, the shown car parts, material colours, the recorded level name
 * and the camera position. The tests treat "Cash" as the credit balance, "c" as the saved car
 * index, and a car's name as its owned flag.
 */
using AppodealAds.Unity.Api;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives Menu as the example does. The tests share PlayerPrefs and the camera, so they sit in one
/// class, run one at a time, and start from cleared saves.
/// </summary>
public class MenuTests
{
    Menu menu;

    public MenuTests()
    {
        // xUnit makes a new instance for every test, so this reset and the rewrite of
        // PlayerPrefs.txt happen before each one.
        PlayerPrefs.DeleteAll();
        // The flag is static, and one test sets it to false, so it has to be restored here.
        Appodeal.videoLoaded = true;
    }

    /// <summary>
    /// Both keys are written before Build, so they already exist when Build calls Start.
    /// </summary>
    void Open(int cash, int savedCar = 0)
    {
        PlayerPrefs.SetInt("Cash", cash);
        PlayerPrefs.SetInt("c", savedCar);
        menu = Garage.Build();
    }

    void Press(params string[] commands)
    {
        foreach (string command in commands)
        {
            // The command name is the assertion message, so a renamed Menu method fails with the
            // name it was looking for.
            Assert.True(Garage.Press(menu, command), command);
        }
    }

    /// <summary>
    /// The car is re-read on every use, so this follows whichever car object menu.car holds at that
    /// moment.
    /// </summary>
    Car ShownCar => menu.car.GetComponent<Car>();

    static bool PanelShown(UnityEngine.UI.Text price)
    {
        return price.transform.parent.gameObject.activeSelf;
    }

    [Fact]
    public void Start_SpawnsFirstCarOnFreshSaveAsDisplayModel()
    {
        menu = Garage.Build();
        Assert.Equal("Coupe", menu.carName.text);
        Assert.Equal("0 CR", menu.bank.text);
        Assert.False(ShownCar.Driveble);
        // Only x is compared.
        Assert.Equal(menu.Spawn.position.x, menu.car.transform.position.x);
    }

    [Fact]
    public void Start_WithSavedCar_NamesAndSelectsThatCar()
    {
        Open(0, 2);
        Assert.Equal("Pickup", menu.carName.text);
        PlayerPrefs.SetInt("Pickup", 1);
        // The balance is 0 and the Pickup is marked owned, so the buy is expected to go through
        // without payment and leave index 2 saved.
        Press("GoCars", "BuyCars");
        Assert.True(menu.main_menu.activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("c"));
    }

    [Fact]
    public void BrowseCars_ReplacesPreviewAndShowsPriceOnlyForCarNotOwned()
    {
        Open(0);
        PlayerPrefs.SetInt("Pickup", 1);
        GameObject first = menu.car;
        Press("GoCars", "NextButton");
        // The first preview is expected to be destroyed, which makes its implicit bool false.
        Assert.False(first);
        Assert.Equal("Roadster", menu.car.name);
        Assert.Equal("Roadster", menu.carName.text);
        Assert.True(PanelShown(menu.car_priceText));
        // This is car_price[1], the Roadster's price.
        Assert.Equal("1500 CR", menu.car_priceText.text);
        Press("NextButton", "NextButton");
        Assert.Equal("Pickup", menu.car.name);
        Assert.False(PanelShown(menu.car_priceText));
        Press("PrevButton", "BackMainMenu_FromCarsMenu");
        // StartsWith allows the "(Clone)" suffix that Instantiate appends.
        Assert.StartsWith("Coupe", menu.car.name);
        Assert.True(menu.menumode);
    }

    [Fact]
    public void LeavingCarMenu_BuyAfterReturnActsOnSavedCar()
    {
        Open(0);
        // The Coupe is bought for 0, then the player browses to the Roadster and leaves without
        // buying. The next buy is expected to act on the Coupe, not the Roadster.
        Press("GoCars", "BuyCars", "GoCars", "NextButton", "BackMainMenu_FromCarsMenu");
        Assert.Equal("Coupe", menu.carName.text);
        Press("GoCars", "BuyCars");
        Assert.Equal(0, PlayerPrefs.GetInt("Roadster"));
        Assert.Equal(0, PlayerPrefs.GetInt("c"));
    }

    [Fact]
    public void BuyCars_NotOwnedWithCash_OwnsSelectsAndPays()
    {
        Open(2000);
        Press("GoCars", "NextButton", "BuyCars");
        Assert.Equal(1, PlayerPrefs.GetInt("Roadster"));
        Assert.Equal(1, PlayerPrefs.GetInt("c"));
        // The balance is 2000 - 1500 = 500.
        Assert.Equal("500 CR", menu.bank.text);
        Assert.True(menu.main_menu.activeSelf);
        Assert.False(menu.car_menu.activeSelf);
    }

    [Fact]
    public void BuyCars_CashShortChangesNothing_OwnedCarIsSelectedForNothing()
    {
        // The balance of 100 is below the Roadster's 1500.
        Open(100);
        Press("GoCars", "NextButton", "BuyCars");
        Assert.Equal(0, PlayerPrefs.GetInt("Roadster"));
        Assert.Equal(100, PlayerPrefs.GetInt("Cash"));
        Assert.True(menu.car_menu.activeSelf);
        PlayerPrefs.SetInt("Pickup", 1);
        Press("NextButton", "BuyCars");
        Assert.Equal(2, PlayerPrefs.GetInt("c"));
        Assert.Equal(100, PlayerPrefs.GetInt("Cash"));
    }

    [Fact]
    public void Spoilers_PreviewBuyAndLeavingPutsEquippedBack()
    {
        Open(1000);
        Press("GoTuning", "GoSpoilerMenu", "PrevButton", "NextButton");
        Assert.Equal(1, Garage.Shown(ShownCar.Spoilers));
        // The spoiler price prints as "300CR" with no space, unlike the car price "1500 CR".
        Assert.Equal("300CR", menu.spoiler_priceText.text);
        Press("BuySpoilers");
        Assert.Equal(1, PlayerPrefs.GetInt(menu.car.name + "spoilers1"));
        // The balance is 1000 - 300 = 700.
        Assert.Equal(700, PlayerPrefs.GetInt("Cash"));
        Assert.True(menu.tuning_menu.activeSelf);
        // Browsing to spoiler 0 and leaving without buying is expected to put the bought spoiler 1
        // back on.
        Press("GoSpoilerMenu", "NextButton", "NextButton", "BackToTuningMenu");
        Assert.Equal(1, Garage.Shown(ShownCar.Spoilers));
        Assert.Equal(1, PlayerPrefs.GetInt(menu.car.name + "spoilers"));
    }

    [Fact]
    public void Rims_RunToSeventhSetAndBuy()
    {
        Open(1000);
        Press("GoTuning", "GoWheelsMenu");
        // Eight presses from rim set 0 are expected to stop at the last of the seven sets, index
        // 6.
        for (int i = 0; i < 8; i++)
        {
            Press("NextButton");
        }
        Assert.Equal(6, menu.wh);
        Assert.Equal(6, Garage.Shown(ShownCar.Wheels));
        Press("BuyRims");
        Assert.Equal(6, PlayerPrefs.GetInt(menu.car.name + "rims"));
        // The balance is 1000 - 600 = 400.
        Assert.Equal(400, PlayerPrefs.GetInt("Cash"));
    }

    [Fact]
    public void Mufflers_BuyThenOwnedOneIsEquippedForNothing()
    {
        Open(400);
        // Muffler 1 costs 150 and leaves 250, and muffler 2 then costs 250 and leaves 0. Moving
        // back to the owned muffler 1 is expected to equip it with no price and no charge.
        Press("GoTuning", "GoMufflersMenu", "NextButton", "BuyMufflers", "GoMufflersMenu", "NextButton", "NextButton");
        Assert.Equal(2, Garage.Shown(ShownCar.Mufflers));
        Press("BuyMufflers", "GoMufflersMenu", "PrevButton");
        Assert.False(PanelShown(menu.muffler_priceText));
        Press("BuyMufflers");
        Assert.Equal(1, PlayerPrefs.GetInt(menu.car.name + "mufflers"));
        Assert.Equal(0, PlayerPrefs.GetInt("Cash"));
    }

    [Fact]
    public void Paint_ColoursOneToEightOnEachMaterial()
    {
        Open(0);
        // Two steps forward and two back are expected to end on red.
        Press("GoPaint", "GoPaintBody", "NextButton", "NextButton", "PrevButton", "PrevButton");
        Assert.Equal(Color.red, menu.BodyMaterial.color);
        Press("BackToPaintMenu", "GoPaintWheels", "NextButton", "NextButton");
        Assert.Equal(Color.green, menu.WheelsMaterial.color);
        Press("BackToPaintMenu", "GoNeon");
        // Nine presses are expected to stop on magenta, the last colour. The body keeps its red
        // because neon uses a separate material.
        for (int i = 0; i < 9; i++)
        {
            Press("NextButton");
        }
        Assert.Equal(Color.magenta, menu.NeonMaterial.color);
        Assert.Equal(Color.red, menu.BodyMaterial.color);
    }

    [Fact]
    public void Maps_ShowOnePreviewAndLoadItsScene()
    {
        Open(0);
        Press("GoMaps", "NextButton", "NextButton");
        // After two steps, only preview 2 (track2) is expected to be active.
        Assert.Equal(new[] { false, false, true, false, false, false, false, false }, System.Array.ConvertAll(menu.Maps, m => m.activeSelf));
        Press("GoCity");
        Assert.Equal("track2", Application.loadedLevelName);
    }

    [Fact]
    public void Maps_ReopeningStartsAtFirstMap()
    {
        Open(0);
        // Leaving the maps menu and coming back is expected to start again at map 0, City1.
        Press("GoMaps", "NextButton", "NextButton", "BackToMainMenu", "GoMaps", "GoCity");
        Assert.Equal("City1", Application.loadedLevelName);
    }

    [Fact]
    public void FreeCredits_AddFiveHundredOnlyWhenVideoLoaded()
    {
        // The balance is 1200 + 500 = 1700. With videoLoaded false the ad reports as not loaded,
        // so the second call is expected to add nothing.
        Open(1200);
        Press("GetFreeCredits");
        Assert.Equal(1700, PlayerPrefs.GetInt("Cash"));
        Appodeal.videoLoaded = false;
        Press("GetFreeCredits");
        Assert.Equal(1700, PlayerPrefs.GetInt("Cash"));
    }

    [Fact]
    public void Exit_QuitsTheApplication()
    {
        Open(0);
        Press("Exit");
        Assert.False(Application.isPlaying);
        // The flag is static and Garage.Main's loop reads it, so it is set back for later runs.
        Application.isPlaying = true;
    }

    [Fact]
    public void FixedUpdate_MovesCameraAndHighlightsButton()
    {
        Open(0);
        Assert.True(menu.main_menu.activeSelf);
        Press("GoTuning", "GoSpoilerMenu", "NextButton");
        Assert.False(menu.main_menu.activeSelf);
        // After 60 steps the camera is expected to sit within 0.1 of Cam_Position[1].x, which is
        // 3.
        Assert.InRange(Camera.main.transform.position.x, menu.Cam_Position[1].position.x - 0.1f, menu.Cam_Position[1].position.x + 0.1f);
        Transform highlighted = menu.spoiler_menu.transform.GetChild(1), other = menu.spoiler_menu.transform.GetChild(0);
        // Button 1 is expected to be enlarged, opaque and enabled, while the others stay at font
        // size 20, alpha 0.5 and disabled.
        Assert.True(highlighted.GetComponent<UnityEngine.UI.Text>().fontSize > 20);
        Assert.Equal(1f, highlighted.GetComponent<UnityEngine.UI.Text>().color.a);
        Assert.True(highlighted.GetComponent<UnityEngine.UI.Button>().enabled);
        Assert.Equal(20, other.GetComponent<UnityEngine.UI.Text>().fontSize);
        Assert.Equal(0.5f, other.GetComponent<UnityEngine.UI.Text>().color.a);
        Assert.False(other.GetComponent<UnityEngine.UI.Button>().enabled);
        Assert.InRange(menu.spoiler_menu.GetComponent<RectTransform>().anchoredPosition.x, -200f, -199f);
    }
}
