/*
 * Builds a garage scene out of plain GameObjects, stores them in a Menu's public fields, runs
 * Menu's non-public Start once, and then follows every command with sixty FixedUpdate calls. Build
 * has to run before Press or Show, because both read the fields it fills. Press looks up the
 * command text by exact, case-sensitive name among Menu's own public parameterless instance
 * methods, and Show reports the resulting state as text. Camera.main, the Application flags and
 * PlayerPrefs are static, so every menu built in one process shares them.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part for the garage menu: builds the garage scene in code, calls Start and
/// FixedUpdate as the engine would, and calls the Menu method that a button names for each typed
/// command.
/// </summary>
public static class Garage
{
    /// <summary>
    /// The order of these names sets the car indexes, because Cars is built from this array with
    /// Select. Index 0 is the Coupe and index 2 is the Pickup.
    /// </summary>
    public static readonly string[] CarNames = { "Coupe", "Roadster", "Pickup" };
    public static readonly string[] MapNames = { "City1", "track1", "track2", "City2", "track4", "track5", "track6", "track7" };

    public static void Main()
    {
        Menu menu = Build();
        Console.WriteLine("Type the name of a button's Menu method, one a line (GoCars, NextButton, BuyCars, Exit, ...).");
        Console.WriteLine(Show(menu));
        string command;
        // The loop ends after Application.Quit clears isPlaying, or when input runs out and
        // ReadLine gives null. The ?. passes that null through instead of trimming it.
        while (Application.isPlaying && (command = Console.ReadLine()?.Trim()) != null)
        {
            // The screen is reprinted only after a method was actually called.
            Console.WriteLine(Press(menu, command) ? Show(menu) : "No button calls " + command);
        }
    }

    public static Menu Build()
    {
        Menu menu = new GameObject("Menu").AddComponent<Menu>();
        // Show reads the camera position from Camera.main, so this has to be the camera the menu
        // moves.
        new GameObject("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0, 10, -20);
        // Each strip gets one child button per label, in label order, and starts inactive.
        menu.main_menu = Strip("main_menu", "Cars", "Tuning", "Paint", "Maps", "Free credits", "Exit");
        menu.car_menu = Strip("car_menu", CarNames);
        menu.tuning_menu = Strip("tuning_menu", "Spoilers", "Wheels", "Mufflers");
        menu.paint_menu = Strip("paint_menu", "Body", "Wheels", "Neon");
        // There are nine entries with "Current" first, and the three paint strips all share them.
        string[] colours = { "Current", "Red", "Green", "Blue", "Black", "Yellow", "Grey", "Cyan", "Magenta" };
        menu.paint_body = Strip("paint_body", colours);
        menu.paint_wheels = Strip("paint_wheels", colours);
        menu.neon_menu = Strip("neon_menu", colours);
        menu.spoiler_menu = Strip("spoiler_menu", "Spoiler 0", "Spoiler 1", "Spoiler 2");
        menu.wheels_menu = Strip("wheels_menu", "Rims 0", "Rims 1", "Rims 2", "Rims 3", "Rims 4", "Rims 5", "Rims 6");
        menu.mufflers_menu = Strip("mufflers_menu", "Muffler 0", "Muffler 1", "Muffler 2");
        menu.MapsMenu = Strip("MapsMenu", MapNames);
        menu.target_menu = menu.main_menu;
        menu.menumode = true;
        // Any public Menu field whose name starts with "Back_" gets its own hidden object named
        // after that field. A new field of that kind therefore needs no change here.
        foreach (FieldInfo field in typeof(Menu).GetFields().Where(f => f.Name.StartsWith("Back_")))
        {
            field.SetValue(menu, Hidden(field.Name));
        }
        // The index i ties preview i to map button i.
        menu.Maps = MapNames.Select((m, i) => Hidden(m + " preview", menu.MapsMenu.transform.GetChild(i))).ToArray();
        menu.Image_Test = Hidden("Image_Test");
        // This makes five points at x = 0, 3, 6, 9, 12 with y 2 and z -6. For example,
        // Cam_Position[1] sits at (3, 2, -6).
        menu.Cam_Position = Enumerable.Range(0, 5).Select(i => Place("Cam_Position" + i, new Vector3(i * 3, 2, -6))).ToArray();
        menu.Spawn = Place("Spawn", new Vector3(0, 0, 0));
        menu.BodyMaterial = new Material { name = "Body" };
        menu.WheelsMaterial = new Material { name = "Wheels" };
        menu.NeonMaterial = new Material { name = "Neon" };
        menu.bank = Label("bank");
        menu.carName = Label("carName");
        // Each price label sits under its own hidden panel. The tests check the panel, not the
        // label, to see whether a price is shown.
        menu.car_priceText = Label("car_priceText", Hidden("car price panel"));
        menu.spoiler_priceText = Label("spoiler_priceText", Hidden("spoiler price panel"));
        menu.wheel_priceText = Label("wheel_priceText", Hidden("wheel price panel"));
        menu.muffler_priceText = Label("muffler_priceText", Hidden("muffler price panel"));
        // The price arrays below have one entry per car or part: 3 cars, 3 spoilers, 7 rims and 3
        // mufflers, matching the counts used in CarPrefab.
        menu.Cars = CarNames.Select(CarPrefab).ToArray();
        menu.car_price = new[] { 0, 1500, 3000 };
        menu.sp_price = new[] { 0, 300, 500 };
        menu.wh_prices = new[] { 0, 100, 200, 300, 400, 500, 600 };
        menu.mf_prices = new[] { 0, 150, 250 };
        // Start runs only after every field is set, and Settle then applies its first sixty steps.
        Message(menu, "Start");
        Settle(menu);
        return menu;
    }

    /// <summary>Calls the button's method and lets the motion settle; false if no button calls it.</summary>
    public static bool Press(Menu menu, string command)
    {
        // DeclaredOnly keeps inherited members such as GetComponent from being called as commands.
        // Type.EmptyTypes limits the lookup to parameterless overloads.
        MethodInfo button = typeof(Menu).GetMethod(command, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, Type.EmptyTypes);
        if (button == null)
        {
            return false;
        }
        button.Invoke(menu, null);
        Settle(menu);
        return true;
    }

    static void Settle(Menu menu)
    {
        // Exactly 60 steps run per command, so any per-step movement in Menu advances 60 times
        // before Show or a test reads positions.
        for (int i = 0; i < 60; i++)
        {
            Message(menu, "FixedUpdate");
        }
    }

    static void Message(Menu menu, string name)
    {
        // The name has to match a non-public instance method of Menu. A public method with that
        // name would not be found.
        typeof(Menu).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(menu, null);
    }

    /// <summary>What the screen shows.</summary>
    public static string Show(Menu menu)
    {
        // Only the strips active in the hierarchy are printed, in this order.
        var menus = new[] { menu.main_menu, menu.car_menu, menu.tuning_menu, menu.paint_menu, menu.paint_body, menu.paint_wheels, menu.neon_menu, menu.spoiler_menu, menu.wheels_menu, menu.mufflers_menu, menu.MapsMenu };
        var texts = new[] { menu.bank, menu.carName, menu.car_priceText, menu.spoiler_priceText, menu.wheel_priceText, menu.muffler_priceText };
        Car car = menu.car.GetComponent<Car>();
        // Previews sit under MapsMenu, so one counts only while the maps strip itself is active. A
        // null result prints "none".
        GameObject map = menu.Maps.FirstOrDefault(m => m.activeInHierarchy);
        // The highlighted entry is child button_index of whichever strip target_menu holds.
        return "menus: " + string.Join(", ", menus.Where(m => m.activeInHierarchy).Select(m => m.name))
            + "; highlighted: " + menu.target_menu.transform.GetChild(menu.button_index).gameObject.name
            + "\ntexts: " + string.Join(" | ", texts.Where(t => t.gameObject.activeInHierarchy).Select(t => t.text))
            + "\ncar: " + menu.car.name + ", spoiler " + Shown(car.Spoilers) + ", wheels " + Shown(car.Wheels) + ", muffler " + Shown(car.Mufflers)
            + "\npaint: body " + menu.BodyMaterial.color + ", wheels " + menu.WheelsMaterial.color + ", neon " + menu.NeonMaterial.color
            + "\nmap: " + (map != null ? map.name : "none") + "; camera: " + Camera.main.transform.position
            + (Application.loadedLevelName != "" ? "\nloaded level: " + Application.loadedLevelName : "");
    }

    /// <summary>
    /// Gives the index of the first part whose own active flag is set, or -1 if none is. After
    /// Car.ChangeSpoilers(1), for example, it gives 1.
    /// </summary>
    public static int Shown(GameObject[] parts)
    {
        return Array.FindIndex(parts, p => p.activeSelf);
    }

    static GameObject Strip(string name, params string[] buttons)
    {
        // The strip uses a RectTransform, so its anchoredPosition can be read; the tests check it.
        var strip = new GameObject(name, typeof(RectTransform));
        foreach (string button in buttons)
        {
            var child = new GameObject(button, typeof(RectTransform), typeof(Text), typeof(Button));
            child.GetComponent<Text>().text = button;
            child.GetComponent<Text>().fontSize = 20;
            child.transform.parent = strip.transform;
        }
        strip.SetActive(false);
        return strip;
    }

    static GameObject Hidden(string name, Transform parent = null)
    {
        var hidden = new GameObject(name);
        hidden.transform.parent = parent;
        hidden.SetActive(false);
        return hidden;
    }

    static Transform Place(string name, Vector3 position)
    {
        Transform place = new GameObject(name).transform;
        place.position = position;
        return place;
    }

    static Text Label(string name, GameObject panel = null)
    {
        var label = new GameObject(name, typeof(Text));
        label.transform.parent = panel?.transform;
        return label.GetComponent<Text>();
    }

    static GameObject CarPrefab(string name)
    {
        var prefab = new GameObject(name);
        Car car = prefab.AddComponent<Car>();
        car.Spoilers = Parts(prefab, "Spoiler", 3);
        car.Wheels = Parts(prefab, "Wheels", 7);
        car.Mufflers = Parts(prefab, "Muffler", 3);
        return prefab;
    }

    /// <summary>
    /// Part i is named part + i, and only part 0 starts active, so a fresh car shows part 0 of
    /// every list.
    /// </summary>
    static GameObject[] Parts(GameObject car, string part, int count)
    {
        GameObject[] parts = Enumerable.Range(0, count).Select(i => new GameObject(part + i)).ToArray();
        foreach (GameObject p in parts)
        {
            p.transform.parent = car.transform;
            p.SetActive(p == parts[0]);
        }
        return parts;
    }
}
