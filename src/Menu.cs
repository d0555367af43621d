/*
 * Runs a car-showroom menu. It spawns the selected car prefab at Spawn, and the Next and Prev
 * buttons step through cars, spoilers, rims, mufflers, body, wheel and neon colours, or maps,
 * depending on which *Active flag is set. The Buy methods spend PlayerPrefs "Cash" and record
 * ownership under keys built from the spawned car's name plus a part word and an index. The Go*
 * methods open a panel, point target_menu at it, zero button_index and raise a flag, and the Back*
 * methods clear that state. FixedUpdate reads this shared state every physics step to ease the
 * main camera, show or hide main_menu and animate the children of target_menu.
 */
using UnityEngine;
using UnityEngine.UI;
using AppodealAds.Unity.Api;

public class Menu : MonoBehaviour
{
    /// <summary>
    /// Prefabs indexed by c. Each spawned copy is renamed to its prefab's name because Instantiate
    /// appends "(Clone)", and every ownership key below is built from car.name.
    /// </summary>
    public GameObject[] Cars;
    /// <summary>
    /// Panel whose children FixedUpdate treats as a horizontal strip of buttons. Each child must
    /// carry both a Text and a Button, since FixedUpdate fetches both and uses them directly.
    /// </summary>
    public GameObject target_menu;
    public GameObject main_menu;
    public GameObject car_menu;
    public GameObject tuning_menu;
    public GameObject paint_menu, paint_body, paint_wheels;
    public GameObject neon_menu;
    public GameObject spoiler_menu;
    public GameObject wheels_menu;
    public GameObject mufflers_menu;
    public GameObject car;
    public GameObject Back_TuningMenu;
    public GameObject Back_WheelsMenu;
    public GameObject Back_CarMenu;
    public GameObject Back_BodyPaint;
    public GameObject Back_WheelsPaint;
    public GameObject Back_Neon;
    public GameObject Back_MufflersMenu;
    public GameObject Back_MapsMenu;
    public GameObject MapsMenu;
    public GameObject[] Maps;
    public GameObject Image_Test;
    /// <summary>
    /// FixedUpdate reads indices 0 to 4: 1 for spoilers, 2 for wheels or wheel paint, 3 for
    /// mufflers, 4 for maps, and 0 otherwise, so at least five entries are needed.
    /// </summary>
    public Transform[] Cam_Position;
    public Transform Spawn;
    public Material BodyMaterial;
    public Material WheelsMaterial;
    public Material NeonMaterial;
    public Text bank;
    public Text car_priceText;
    public Text wheel_priceText;
    public Text spoiler_priceText;
    public Text muffler_priceText;
    public Text carName;
    /// <summary>
    /// In this class c indexes Cars and car_price, while sp, wh and mf index sp_price, wh_prices
    /// and mf_prices and are passed to the spawned Car.
    /// </summary>
    public int c, sp, wh, mf, r, g;
    public int b = 117;
    /// <summary>
    /// Colour indices for ChangeColor. They start at 0, which matches no colour, so the first Next
    /// picks 1 (red), and Prev never returns below 1.
    /// </summary>
    private int countInColorBody;
    private int countInColorWheels;
    private int countInNeon;
    /// <summary>
    /// Index into Maps and into GoCity's scene choice. Next and Prev keep it within 0 to 7, and
    /// GoMaps resets it to 0.
    /// </summary>
    private int countMaps;
    /// <summary>
    /// Child of target_menu that FixedUpdate highlights. It is capped at childCount - 1 and floored
    /// at 0 separately from the item index, so it can move while the item index stays put.
    /// </summary>
    public int button_index;
    public int[] car_price;
    public int[] sp_price;
    public int[] wh_prices;
    public int[] mf_prices;
    /// <summary>
    /// FixedUpdate copies this into main_menu's active state every step, so setting this flag is
    /// how the main menu is shown or hidden.
    /// </summary>
    public bool menumode;
    /// <summary>
    /// NextButton and PrevButton test these in a fixed order and act only on the first true one.
    /// </summary>
    public bool CarMenuActive, SpoilerMenuActive, WheelsMenuActive, PaintBodyActive, PaintWheelsActive, NeonActive, MufflerMenuActive, MapsMenuActive;
    void Start()
    {
        // GetInt returns 0 for a key never saved, so the first launch shows Cars[0].
        c = PlayerPrefs.GetInt("c");
        car = Instantiate(Cars[c], Spawn.transform.position, Spawn.transform.rotation) as GameObject;
        car.name = Cars[c].name;
        bank.text = PlayerPrefs.GetInt("Cash").ToString() + " CR";
        carName.text = Cars[c].name;
        // The showroom copy is made non-drivable, and every respawn below repeats this.
        car.GetComponent<Car>().Driveble = false;
    }

    /// <summary>
    /// Buys or selects the car at c. The flag 1 under car.name means the car is owned. Buying an
    /// unowned car saves the choice in "c", sets the flag and subtracts the price. Example: Cash
    /// 1000 and a price of 600 leave 400 and bank shows "400 CR". With too little cash nothing
    /// changes and the menu stays open. For an owned car the choice is only saved.
    /// </summary>
    public void BuyCars()
    {
        if (PlayerPrefs.GetInt(car.name) != 1)
        {
            if (PlayerPrefs.GetInt("Cash") >= car_price[c])
            {
                PlayerPrefs.SetInt("c", c);
                PlayerPrefs.SetInt(car.name, 1);
                PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") - car_price[c]);
                bank.text = PlayerPrefs.GetInt("Cash").ToString() + " CR";
                // The price panel is hidden once the car is owned.
                car_priceText.transform.parent.gameObject.SetActive(false);
                BackToMainMenu();
            }
        }
        else
        {
            PlayerPrefs.SetInt("c", c);
            BackToMainMenu();
        }     
    }
    /// <summary>
    /// Spoilers use two keys per car. car.name + "spoilers" + sp marks that spoiler as owned, and
    /// car.name + "spoilers" holds the equipped index. Example: a car named X with sp 2 uses
    /// "Xspoilers2" = 1 and "Xspoilers" = 2.
    /// </summary>
    public void BuySpoilers()
    {	
	    if(PlayerPrefs.GetInt(car.name+"spoilers" + sp.ToString() )!=1)
		{
		    if(PlayerPrefs.GetInt("Cash")>=sp_price[sp])
			{
				PlayerPrefs.SetInt(car.name+"spoilers",sp);
				PlayerPrefs.SetInt(car.name+"spoilers" + sp.ToString() ,1);
				PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") - sp_price[sp]);
                bank.text = PlayerPrefs.GetInt("Cash").ToString() + " CR";
                spoiler_priceText.transform.parent.gameObject.SetActive(false);
                // BackToTuningMenu reapplies the saved spoiler index, so the key must be written
                // before it runs.
                BackToTuningMenu();
			}
		}
		else
		{
			PlayerPrefs.SetInt(car.name+"spoilers",sp);
            BackToTuningMenu();
		}   
    }
    /// <summary>
    /// Same scheme as BuySpoilers, using the "rims" keys and wh_prices. BackToTuningMenu does not
    /// reapply a saved rim, so whatever wh was last previewed stays on the car.
    /// </summary>
    public void BuyRims()
    {
        if (PlayerPrefs.GetInt(car.name + "rims" + wh.ToString()) != 1)
        {
            if (PlayerPrefs.GetInt("Cash") >= wh_prices[wh])
            {
                PlayerPrefs.SetInt(car.name + "rims", wh);
                PlayerPrefs.SetInt(car.name + "rims" + wh.ToString(), 1);
                PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") - wh_prices[wh]);
                bank.text = PlayerPrefs.GetInt("Cash").ToString() + " CR";
                wheel_priceText.transform.parent.gameObject.SetActive(false);
                BackToTuningMenu();
            }
        }
        else
        {
            PlayerPrefs.SetInt(car.name + "rims", wh);
            BackToTuningMenu();
        }  
    }
    /// <summary>
    /// Same scheme as BuySpoilers, using the "mufflers" keys and mf_prices.
    /// </summary>
    public void BuyMufflers()
    {
        if (PlayerPrefs.GetInt(car.name + "mufflers" + mf.ToString()) != 1)
        {
            if (PlayerPrefs.GetInt("Cash") >= mf_prices[mf])
            {
                PlayerPrefs.SetInt(car.name + "mufflers", mf);
                PlayerPrefs.SetInt(car.name + "mufflers" + mf.ToString(), 1);
                PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") - mf_prices[mf]);
                bank.text = PlayerPrefs.GetInt("Cash").ToString() + " CR";
                muffler_priceText.transform.parent.gameObject.SetActive(false);
                BackToTuningMenu();
            }
        }
        else
        {
            PlayerPrefs.SetInt(car.name + "mufflers", mf);
            BackToTuningMenu();
        }           
    }

    //Next Button
    public void NextButton()
    {            
        // The highlight advances on every press, even when the item index below is already at its
        // end.
        if (button_index < target_menu.transform.childCount - 1)
        {
            button_index++;
        }        
        if(CarMenuActive)
        {
        	// Stops at the last prefab. The old instance is destroyed before the next one spawns,
        	// so only one car sits at Spawn.
        	if(c<Cars.Length-1)
        	{
        		c++;
        		Destroy(car);
        		car = Instantiate(Cars[c],Spawn.transform.position,Spawn.transform.rotation) as GameObject;
        	    car.GetComponent<Car>().Driveble = false;
        		car.name = Cars[c].name;
        		car_priceText.text=car_price[c].ToString() + " CR";
                carName.text = Cars[c].name;
        		// The price panel shows only for cars without the owned flag.
        		if(PlayerPrefs.GetInt(car.name)==1)
        		{
                    car_priceText.transform.parent.gameObject.SetActive(false);
        		}
        		else
        		{
                    car_priceText.transform.parent.gameObject.SetActive(true);
        		}	
        	}    
        }
        else if(SpoilerMenuActive)
        {
        	// The upper bound comes from the spawned car's Spoilers array, so it can differ from
        	// car to car.
        	if(sp<car.GetComponent<Car>().Spoilers.Length-1)
        	{
        		sp++;
        		spoiler_priceText.text=sp_price[sp].ToString() + "CR";
        		car.GetComponent<Car>().ChangeSpoilers(sp);							
        	}
        	// Ownership is checked even when sp did not move, so the price panel always matches
        	// the current index.
        	if(PlayerPrefs.GetInt(car.name+"spoilers" + sp.ToString() )==1)
    		{
    			spoiler_priceText.transform.parent.gameObject.SetActive(false);
    		}
    		else
    		{
                spoiler_priceText.transform.parent.gameObject.SetActive(true);
    		}  		
        }
        else if(WheelsMenuActive)
        {
        	// wh can reach 6: at 5 the test passes and wh becomes 6, so wh_prices needs at least
        	// seven entries.
        	if(wh<=5)
        	{
        		wh++;
        		wheel_priceText.text=wh_prices[wh].ToString() + "CR";
        		car.GetComponent<Car>().ChooseWheels(wh);
        	}
        	if(PlayerPrefs.GetInt(car.name+"rims" + wh.ToString())==1)
    		{
    			wheel_priceText.transform.parent.gameObject.SetActive(false);
    		}
    		else
    		{
                wheel_priceText.transform.parent.gameObject.SetActive(true);
    		}     
        }
        else if(MufflerMenuActive)
        {
        	// The bound comes from the spawned car's Mufflers array.
        	if(mf<car.GetComponent<Car>().Mufflers.Length-1)
        	{
        		mf++;
        		muffler_priceText.text=mf_prices[mf].ToString() + "CR";
        		car.GetComponent<Car>().ChangeMufflers(mf);	
        	}
        	if(PlayerPrefs.GetInt(car.name+"mufflers" + mf.ToString())==1)
    		{
    			muffler_priceText.transform.parent.gameObject.SetActive(false);
    		}
    		else
    		{
    			muffler_priceText.transform.parent.gameObject.SetActive(true);
    		} 
        }
        else if(PaintBodyActive)
        {
            // Colour indices run 1 to 8 as in ChangeColor. From the starting 0, the first press
            // gives 1.
            if (countInColorBody < 8)
            {
                countInColorBody++;
                ChangeColor(BodyMaterial, countInColorBody);
            }
        }
        else if (PaintWheelsActive)
        {
            if (countInColorWheels < 8)
            {
                countInColorWheels++;
                ChangeColor(WheelsMaterial, countInColorWheels);
            }
        }
        else if(NeonActive)
        {
            if (countInNeon < 8)
            {
                countInNeon++;
                ChangeColor(NeonMaterial, countInNeon);
            }
        }
        else if(MapsMenuActive)
        {
            // Bounded to 0 to 7, the same range GoCity maps to scenes, so Maps needs at least
            // eight entries.
            if(countMaps<7)
            {
                countMaps++;
                ChangeMaps(countMaps);
            }
        }            
    }

    //Prev Button
    public void PrevButton()
    {
        // Mirrors NextButton in the other direction. The highlight index is lowered after the item
        // branch, at the end of the method.
        if(CarMenuActive)
        {
            if (c > 0)
            {
                c--;
                Destroy(car);
                car = Instantiate(Cars[c], Spawn.transform.position, Spawn.transform.rotation) as GameObject;
                car.GetComponent<Car>().Driveble = false;
                car.name = Cars[c].name;
                car_priceText.text = car_price[c].ToString() + " CR";
                carName.text = Cars[c].name;
                if (PlayerPrefs.GetInt(car.name) == 1)
                {
                    car_priceText.transform.parent.gameObject.SetActive(false);
                }
                else
                {
                    car_priceText.transform.parent.gameObject.SetActive(true);
                }
            }
        }
        else if(SpoilerMenuActive)
        {
        	if(sp>0)
        	{
        		sp--;
        		spoiler_priceText.text=sp_price[sp].ToString() + "CR";
        		car.GetComponent<Car>().ChangeSpoilers(sp);							
        	}
        	if(PlayerPrefs.GetInt(car.name+"spoilers" + sp.ToString() )==1)
    		{
    			spoiler_priceText.transform.parent.gameObject.SetActive(false);
    		}
    		else
    		{
    			spoiler_priceText.transform.parent.gameObject.SetActive(true);
    		} 
        }
        else if(WheelsMenuActive)
        {
        	if(wh>0)
        	{
        		wh--;
        		wheel_priceText.text=wh_prices[wh].ToString() + "CR";
        		car.GetComponent<Car>().ChooseWheels(wh);
        	}
        	if(PlayerPrefs.GetInt(car.name+"rims" + wh.ToString())==1)
    		{
    			wheel_priceText.transform.parent.gameObject.SetActive(false);
    		}
    		else
    		{
    			wheel_priceText.transform.parent.gameObject.SetActive(true);
    		}    
        }
        else if(MufflerMenuActive)
        {
        	if(mf>0)
        	{
        		mf--;
        		muffler_priceText.text=mf_prices[mf].ToString() + "CR";
        		car.GetComponent<Car>().ChangeMufflers(mf);	
        	}
        	if(PlayerPrefs.GetInt(car.name+"mufflers"+ mf.ToString())==1)
    		{
    			muffler_priceText.transform.parent.gameObject.SetActive(false);
    		}
    		else
    		{
    			muffler_priceText.transform.parent.gameObject.SetActive(true);
    		}  
        }
        else if (PaintBodyActive)
        {
            // Floors at 1, so the unset 0 cannot be reached by going back.
            if (countInColorBody > 1)
            {
                countInColorBody--;
                ChangeColor(BodyMaterial, countInColorBody);
            }
        }
        else if (PaintWheelsActive)
        {
            if (countInColorWheels > 1)
            {
                countInColorWheels--;
                ChangeColor(WheelsMaterial, countInColorWheels);
            }
        }
        else if(NeonActive)
        {
            if (countInNeon > 1)
            {
                countInNeon--;
                ChangeColor(NeonMaterial, countInNeon);
            }
        }
        else if(MapsMenuActive)
        {
            // Maps floor at 0, unlike the colour indices, because map 0 is a real choice.
            if(countMaps>0)
            {
                countMaps--;
                ChangeMaps(countMaps);
            }
        }
        if(button_index > 0)
        {
            button_index--;
        }             
    }

    /// <summary>
    /// Writes a Unity preset colour into the given material, so every renderer sharing that
    /// material changes together. Any num outside 1 to 8 leaves the colour as it was. Nothing is
    /// saved here, so the colour is not stored in PlayerPrefs.
    /// </summary>
    public void ChangeColor(Material material, int num)
    {
        if (num == 1)
        {
            material.color = Color.red;
        }
        else if (num == 2)
        {
            material.color = Color.green;
        }
        else if (num == 3)
        {
            material.color = Color.blue;
        }
        else if (num == 4)
        {
            material.color = Color.black;
        }
        else if (num == 5)
        {
            material.color = Color.yellow;
        }
        else if (num == 6)
        {
            material.color = Color.grey;
        }
        else if (num == 7)
        {
            material.color = Color.cyan;
        }
        else if (num == 8)
        {
            material.color = Color.magenta;
        }
    }

    /// <summary>
    /// Opens the car list at the car already spawned. c is not reset, so browsing starts from the
    /// saved or last viewed index.
    /// </summary>
    public void GoCars()
    {
        CarMenuActive = true;
        button_index = 0;
        target_menu = car_menu;
        menumode = false;
        car_menu.SetActive(true);
        Back_CarMenu.SetActive(true);

        // The panel is switched on first and then hidden again if the car is owned.
        car_priceText.transform.parent.gameObject.SetActive(true);
        if (PlayerPrefs.GetInt(car.name) == 1)
        {
            car_priceText.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            car_priceText.transform.parent.gameObject.SetActive(true);
            car_priceText.text = car_price[c].ToString() + " CR";
        }
    }
    /// <summary>
    /// Every visit restarts at map 0, so GoCity loads map 0 unless Next is pressed.
    /// </summary>
    public void GoMaps()
    {
        countMaps = 0;
        ChangeMaps(0);
        Back_MapsMenu.SetActive(true);
            button_index = 0;
            target_menu = MapsMenu;
            menumode = false;
            MapsMenu.SetActive(true);
            MapsMenuActive = true;
    }
    /// <summary>
    /// Opens only the list of paint categories. No *Active flag is set, so Next and Prev move the
    /// highlight without changing any colour until GoPaintBody, GoPaintWheels or GoNeon is called.
    /// </summary>
    public void GoPaint()
    {
        button_index = 0;
        target_menu = paint_menu;
        menumode = false;
        paint_menu.SetActive(true);
    }
    /// <summary>
    /// Like GoPaint, it sets no part flag, so the tuning list only moves its highlight.
    /// </summary>
    public void GoTuning()
    {
        button_index = 0;
        target_menu = tuning_menu;
        menumode = false;
        tuning_menu.SetActive(true);
    }
    /// <summary>
    /// countInColorBody is kept, so Next continues from the last colour picked.
    /// </summary>
    public void GoPaintBody()
    {
        button_index = 0;
        target_menu = paint_body;
        PaintBodyActive = true;
        paint_menu.SetActive(false);
        paint_body.SetActive(true);
        Back_BodyPaint.SetActive(true);
    }
    public void GoPaintWheels()
    {
        button_index = 0;
        target_menu = paint_wheels;
        PaintWheelsActive = true;
        paint_menu.SetActive(false);
        Back_WheelsPaint.SetActive(true);
        paint_wheels.SetActive(true);        
    }
    public void GoNeon()
    {
        button_index = 0;
        target_menu = neon_menu;
        NeonActive = true;
        paint_menu.SetActive(false);
        neon_menu.SetActive(true);
        Back_Neon.SetActive(true);
    }
    /// <summary>
    /// Shows the price for whatever sp was left at last time. Next and Prev then preview parts on
    /// the spawned car.
    /// </summary>
    public void GoSpoilerMenu()
    {
        button_index = 0;
        target_menu = spoiler_menu;
        tuning_menu.SetActive(false);
        spoiler_menu.SetActive(true);
        SpoilerMenuActive = true;
        Back_TuningMenu.SetActive(true);
        spoiler_priceText.transform.parent.gameObject.SetActive(true);
        if (PlayerPrefs.GetInt(car.name + "spoilers" + sp.ToString()) == 1)
        {
            spoiler_priceText.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            spoiler_priceText.transform.parent.gameObject.SetActive(true);
            spoiler_priceText.text = sp_price[sp].ToString() + "CR";
        }
    }
    /// <summary>
    /// Like GoSpoilerMenu, it uses the "rims" keys and the current wh.
    /// </summary>
    public void GoWheelsMenu()
    {
        button_index = 0;
        target_menu = wheels_menu;
        tuning_menu.SetActive(false);
        wheels_menu.SetActive(true);
        WheelsMenuActive = true;
        Back_WheelsMenu.SetActive(true);
        wheel_priceText.transform.parent.gameObject.SetActive(true);
        if (PlayerPrefs.GetInt(car.name + "rims" + wh.ToString()) == 1)
        {
            wheel_priceText.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            wheel_priceText.transform.parent.gameObject.SetActive(true);
            wheel_priceText.text = wh_prices[wh].ToString() + "CR";
        }        
    }
    /// <summary>
    /// Like GoSpoilerMenu, it uses the "mufflers" keys and the current mf.
    /// </summary>
    public void GoMufflersMenu()
    {
        button_index = 0;
        target_menu = mufflers_menu;
        tuning_menu.SetActive(false);
        mufflers_menu.SetActive(true);
        MufflerMenuActive = true;
        Back_MufflersMenu.SetActive(true);
        muffler_priceText.transform.parent.gameObject.SetActive(true);
        if (PlayerPrefs.GetInt(car.name + "mufflers" + mf.ToString()) == 1)
        {
            muffler_priceText.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            muffler_priceText.transform.parent.gameObject.SetActive(true);
            muffler_priceText.text = mf_prices[mf].ToString() + "CR";
        }
    }
    /// <summary>
    /// Hides every entry of Maps and then shows Maps[m]. m must lie within the array. The guard
    /// tests whether the MapsMenu reference exists, not whether it is active.
    /// </summary>
    public void ChangeMaps(int m)
    {
        if (MapsMenu)
        {
            for (int i = 0; i < Maps.Length; i++)
            {
                Maps[i].SetActive(false);
            }
            Maps[m].SetActive(true);
        }
    }
    /// <summary>
    /// Each block runs whenever its panel reference is set, not only for the panel that was open.
    /// All three submenus are therefore hidden and their flags cleared on every call.
    /// </summary>
    public void BackToTuningMenu()
    {
        button_index = 0;
        target_menu = tuning_menu;
        if (spoiler_menu)
        {
            spoiler_menu.SetActive(false);
            Back_TuningMenu.SetActive(false);
            SpoilerMenuActive = false;
            // Passes the saved spoiler index to the car, which replaces an unbought preview. A key
            // never saved yields 0.
            car.GetComponent<Car>().ChangeSpoilers(PlayerPrefs.GetInt(car.name + "spoilers"));
            spoiler_priceText.transform.parent.gameObject.SetActive(false);
        }
        if (wheels_menu)
        {
            wheels_menu.SetActive(false);
            Back_WheelsMenu.SetActive(false);
            WheelsMenuActive = false;
            wheel_priceText.transform.parent.gameObject.SetActive(false);            
        }
        if (mufflers_menu)
        {
            mufflers_menu.SetActive(false);
            Back_MufflersMenu.SetActive(false);
            MufflerMenuActive = false;
            muffler_priceText.transform.parent.gameObject.SetActive(false);
        }
        
        tuning_menu.SetActive(true);
    }
    /// <summary>
    /// Closes all three paint submenus at once. The chosen colours stay on the materials, since
    /// nothing is reverted or saved here.
    /// </summary>
    public void BackToPaintMenu()
    {
        paint_body.SetActive(false);
        PaintBodyActive = false;
        Back_BodyPaint.SetActive(false);
        paint_wheels.SetActive(false);
        PaintWheelsActive = false;
        Back_WheelsPaint.SetActive(false);
        neon_menu.SetActive(false);
        Back_Neon.SetActive(false);
        NeonActive = false;
        button_index = 0;
        target_menu = paint_menu;
        paint_menu.SetActive(true);
    }
    /// <summary>
    /// Leaving the car list this way respawns the car saved in "c", replacing the one being
    /// browsed.
    /// </summary>
    public void BackMainMenu_FromCarsMenu()
    {
        button_index = 0;
        target_menu = main_menu;
        menumode = true;
        car_menu.SetActive(false);
        Back_CarMenu.SetActive(false);
        CarMenuActive = false;
        Destroy(car);
        c = PlayerPrefs.GetInt("c");
        car = Instantiate(Cars[c], Spawn.transform.position, Spawn.transform.rotation) as GameObject;
        car.GetComponent<Car>().Driveble = false;
        car.name = Cars[c].name;
        carName.text = Cars[c].name;
        car_priceText.transform.parent.gameObject.SetActive(false);
    }
    /// <summary>
    /// Also runs after a car purchase. It does not respawn, so the car just bought stays at Spawn.
    /// </summary>
    public void BackToMainMenu()
    {
        button_index = 0;
        target_menu = main_menu;
        menumode = true;
        MapsMenuActive = false;
        car_menu.SetActive(false);
        paint_menu.SetActive(false);
        tuning_menu.SetActive(false);
        MapsMenu.SetActive(false);
        CarMenuActive = false;
        Back_CarMenu.SetActive(false);
        Back_MapsMenu.SetActive(false);
        car_priceText.transform.parent.gameObject.SetActive(false);
    }
    /// <summary>
    /// countMaps picks the scene by name. A value outside 0 to 7 matches no branch and loads
    /// nothing.
    /// </summary>
    public void GoCity()
    {
        if (countMaps == 0)
        {
            Application.LoadLevel("City1");
        }
        else if(countMaps == 1)
        {
            Application.LoadLevel("track1");            
        }
        else if (countMaps == 2)
        {
            Application.LoadLevel("track2");
        }
        else if (countMaps == 3)
        {
            Application.LoadLevel("City2");
        }
        else if (countMaps == 4)
        {
            Application.LoadLevel("track4");
        }
        else if (countMaps == 5)
        {
            Application.LoadLevel("track5");
        }
        else if (countMaps == 6)
        {
            Application.LoadLevel("track6");
        }
        else if (countMaps == 7)
        {
            Application.LoadLevel("track7");
        }
    }

    /// <summary>
    /// Asks the Appodeal SDK to show a rewarded video. If isLoaded then reports a rewarded video,
    /// 500 is added to Cash and bank is refreshed.
    /// </summary>
    public void GetFreeCredits()
    {
        Appodeal.show(Appodeal.REWARDED_VIDEO);
        if (Appodeal.isLoaded(Appodeal.REWARDED_VIDEO))
        {
            PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash")+500);
            bank.text = PlayerPrefs.GetInt("Cash").ToString() + "$";
        }
    }

    public void Exit()
    {
        Application.Quit();
    }

    /// <summary>
    /// Each physics step moves the camera 10% of the remaining way toward the chosen Cam_Position,
    /// so it eases in and slows near the end. Example: 10 units away becomes 9 after one step and
    /// about 3.5 after ten.
    /// </summary>
    void FixedUpdate()
    {
        // The first matching panel wins, and wheel paint shares the wheels camera point.
        if (spoiler_menu.activeInHierarchy)
        {
            Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, Cam_Position[1].position, 0.1f);
            Camera.main.transform.rotation = Quaternion.Slerp(Camera.main.transform.rotation, Cam_Position[1].rotation, 0.1f);
        }
        else if (wheels_menu.activeInHierarchy || paint_wheels.activeInHierarchy)
        {
            Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, Cam_Position[2].position, 0.1f);
            Camera.main.transform.rotation = Quaternion.Slerp(Camera.main.transform.rotation, Cam_Position[2].rotation, 0.1f);
        }
        else if (mufflers_menu.activeInHierarchy)
        {
            Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, Cam_Position[3].position, 0.1f);
            Camera.main.transform.rotation = Quaternion.Slerp(Camera.main.transform.rotation, Cam_Position[3].rotation, 0.1f);
        }
        else if(MapsMenuActive)
        {
            Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, Cam_Position[4].position, 0.1f);
            Camera.main.transform.rotation = Quaternion.Slerp(Camera.main.transform.rotation, Cam_Position[4].rotation, 0.1f);
        }
        else
        {
            Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, Cam_Position[0].position, 0.1f);
            Camera.main.transform.rotation = Quaternion.Slerp(Camera.main.transform.rotation, Cam_Position[0].rotation, 0.1f);
        }

        // main_menu follows menumode every step, which overrides any SetActive made on it
        // elsewhere.
        main_menu.SetActive(menumode);

        if (target_menu != null)
        {
            for (int i = 0; i < target_menu.transform.childCount; i++)
            {
                if(i == button_index)
                {
                    // The highlighted label grows toward size 37 by 10% of the gap per step,
                    // rounded up to a whole font size so that it reaches 37.
                    target_menu.transform.GetChild(i).GetComponent<Text>().fontSize = Mathf.CeilToInt(Mathf.Lerp(target_menu.transform.GetChild(i).GetComponent<Text>().fontSize, 37, 0.1f));
                    // Only the highlighted child is fully opaque and has its Button enabled, so it
                    // is the only one that can be clicked.
                    target_menu.transform.GetChild(i).GetComponent<Text>().color = new Color(1, 1, 1, 1);
                    target_menu.transform.GetChild(i).GetComponent<Button>().enabled = true;
                }
                else
                {
                    // The other labels shrink toward 20, and the cast truncates. From 37 the next
                    // size is (int)35.3 = 35, and the size settles exactly on 20.
                    target_menu.transform.GetChild(i).GetComponent<Text>().fontSize = (int)Mathf.Lerp(target_menu.transform.GetChild(i).GetComponent<Text>().fontSize, 20, 0.1f);
                    target_menu.transform.GetChild(i).GetComponent<Text>().color = new Color(1, 1, 1, 0.5f);
                    target_menu.transform.GetChild(i).GetComponent<Button>().enabled = false;
                }
            }

            // Slides the strip so its x heads for button_index * -200, moving 10% of the gap each
            // step. Example: index 2 targets -400, and a strip at 0 moves to -40 after one step.
            target_menu.GetComponent<RectTransform>().anchoredPosition = new Vector2(Mathf.Lerp(target_menu.GetComponent<RectTransform>().anchoredPosition.x, button_index * -200, 0.1f), target_menu.GetComponent<RectTransform>().anchoredPosition.y);
        }
    }
}
