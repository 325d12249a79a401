/*
 * Builds each of the game's scenes in code. Build pairs each scene name with a fill method, in
 * build order, and Program hands the list to the host. Each fill makes its GameObjects through
 * Make, then adds the game's scripts and points their fields at those objects. Objects that start
 * hidden are made inactive. Children made under a parent take its active state through the
 * transform hierarchy, so hiding a panel also hides everything made under it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scenes in build order, each filled in code with just the objects that the scripts'
/// fields and look-ups name.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The array index is the build index: the host loads index 0 (Splash) first, and a load by
    /// number picks from this order.
    /// </summary>
    public static readonly (string name, System.Action fill)[] Build = { ("Splash", Splash), ("MyMenu", MyMenu), ("MyGamePlay", MyGamePlay) };

    static GameObject Make(string name, bool active = true, GameObject parent = null)
    {
        // The GameObject constructor adds the object to the scene now being filled, so Make is
        // only meaningful inside a fill method.
        var made = new GameObject(name);
        made.SetActive(active);
        // A null parent gives a root object, because the null-conditional yields a null transform.
        made.transform.parent = parent?.transform;
        return made;
    }

    static Text Label(string name, GameObject parent = null) => Make(name, true, parent).AddComponent<Text>();

    static void Splash() => Make("Splash").AddComponent<global::Splash>();

    static void MyMenu()
    {
        var menu = Make("MyGameMenu").AddComponent<MyGameMenu>();
        menu.Mainpanel = Make("Mainpanel");
        menu.Selectionpanel = Make("Selectionpanel", false);
        menu.Levelpanel = Make("Levelpanel", false);
        menu.Loadingpanel = Make("Loadingpanel", false);
        menu.Quitpanel = Make("Quitpanel", false);
        menu.Privacypanel = Make("Privacypanel", false);
        menu.Nocoins = Make("Nocoins", false);
        // Car0 starts shown and Car1 to Car3 start hidden.
        menu.Cars = Enumerable.Range(0, 4).Select(i => Make("Car" + i, i == 0)).ToArray();
        // Lock sits under Lockpanel, which sits under the inactive Selectionpanel, so both count
        // as hidden until that panel is shown.
        menu.Lock = Make("Lock", true, Make("Lockpanel", true, menu.Selectionpanel));
        Label("Price", Make("Pricetag", true, menu.Lock));
        menu.coins = Label("coins");
        menu.sBtns = new[] { Make("SoundOnButton"), Make("SoundOffButton", false) };
        Make("Sound").AddComponent<Toggle>();
    }

    static void MyGamePlay()
    {
        var play = Make("MyGamePlay").AddComponent<global::MyGamePlay>();
        play.GamePause = Make("GamePause", false);
        play.GameFailed = Make("GameFailed", false);
        play.GameComplete = Make("GameComplete", false);
        play.controls = Make("controls", false);
        play.HUD = Make("HUD");
        // The Timer label is a child of HUD, so it is hidden whenever HUD is.
        play.text = Label("Timer", play.HUD);
        play.jeeps = Enumerable.Range(0, 4).Select(i => Make("Jeep" + i, false)).ToList();
        play.rcccam = Make("rcccam");
        var levels = Make("LevelStart");
        // Makes Level1 to Level15 as inactive children of LevelStart.
        for (var level = 1; level <= 15; level++)
        {
            Make("Level" + level, false, levels);
        }
        Make("MyLevelToEnable").AddComponent<MyLevelToEnable>().LevelStart = levels;
        var container = Make("BrakeZones").AddComponent<RCC_AIBrakeZonesContainer>();
        container.brakeZones.Add(BrakeZone("BrakeZone1", new Vector3(0, 0, 50), new Vector3(1, 1, 1), new Vector3(10, 4, 20)));
        // With scale (2, 1, 2), this zone's box of (10, 4, 10) becomes (20, 4, 20) in world terms,
        // which is what the gizmo test expects.
        container.brakeZones.Add(BrakeZone("BrakeZone2", new Vector3(30, 0, 120), new Vector3(2, 1, 2), new Vector3(10, 4, 10)));
    }

    static Transform BrakeZone(string name, Vector3 position, Vector3 scale, Vector3 size)
    {
        var zone = Make(name);
        zone.transform.position = position;
        zone.transform.localScale = scale;
        zone.AddComponent<BoxCollider>().size = size;
        zone.AddComponent<RCC_AIBrakeZone>();
        return zone.transform;
    }
}
