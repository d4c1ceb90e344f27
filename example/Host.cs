// Does the engine host's part for the scripts in src/: builds in code the scene that the engine would
// load, runs its frames of 1/60 s and turns typed commands into clicks and button presses.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Host
{
    /// <summary>
    /// One empty sprite and one empty clip fill every sprite and sound field set below, so none of
    /// those fields is left null.
    /// </summary>
    static Sprite blank = new Sprite();
    static AudioClip silence = new AudioClip();
    /// <summary>
    /// A Core enters seen on the first frame Frame finds it and enters landed on the next, so each
    /// core gets the host's trigger message once; Load empties both sets along with the scene.
    /// </summary>
    static System.Collections.Generic.HashSet<Object> seen = new(), landed = new();

    public static void Main()
    {
        Load();
        for(string line; (line = Console.ReadLine()) != null;){
            Console.Write(Command(line));
        }
    }

    public static void Load()
    {
        // Clearing drops the old scene, the pending destroys and the cached PlayerPrefs, so a
        // second Load reads the prefs file afresh.
        Engine.Clear();
        seen.Clear();
        landed.Clear();
        // With orthographic size 6 over the 900-pixel screen height, one world unit is 75 pixels,
        // and this camera puts world (0, 0) at pixel (800, 450).
        var camera = Make("Main Camera", null, 0, 0, "MainCamera");
        camera.AddComponent<Camera>().orthographicSize = 6;
        camera.transform.position = new Vector3(0, 0, -10);

        var canvas = Make("Canvas", null, 0, 0);
        Make("Money", canvas, -7, 4).AddComponent<Text>();
        Make("Crystals", canvas, -5, 4).AddComponent<Text>();
        var shop = Make("Shop", canvas, 0, 0, "Shop");
        // The RectTransform goes on before parenting, since adding it replaces the Transform; the
        // parent setter then keeps Carts at world (0, 0), which is its local origin under the
        // shop.
        var carts = new GameObject("Carts");
        carts.AddComponent<RectTransform>();
        carts.transform.parent = shop.transform;
        var chutes = Make("Chutes", shop, 0, 0);
        var button = Make("ShopButton", canvas, -8, 4);
        button.AddComponent<AudioSource>();
        button.AddComponent<OpenShop>().shop = shop;
        Page("ToChutes", carts, chutes);
        Page("ToCarts", chutes, carts);
        Arrow("Down", shop, carts, true);
        Arrow("Up", shop, carts, false);

        var cart = new GameObject[6];
        var chute = new GameObject[4];
        var ore = new[] { Ore("Almaz"), Ore("Iron"), Ore("Med"), Ore("Ugol") };
        var popup = Prefab(Make("mony", null, 0, 0));
        Make("Moneys", popup, 0, 0).AddComponent<Text>();
        for(int i = 1; i <= 5; i++){
            cart[i] = Prefab(Make("Vag" + i, null, 0, 0, "Vagonetka"));
            var load = cart[i].AddComponent<Vagonetka>();
            // Vag1 gets MaxCore 15, lim 12 and speed 0.1; Vag5 gets 35, 32 and 0.18.
            load.MaxCore = 10 + 5 * i;
            load.lim = load.MaxCore - 3;
            var truck = cart[i].AddComponent<MoveTruck>();
            truck.speed = 0.08f + 0.02f * i;
            truck.speedW = 10;
            truck.mony = popup;
            truck.green = truck.red = blank;
            cart[i].AddComponent<Collider2D>();
            Make("Coll", cart[i], 0.5f, -0.4f);
            Make("Coll (1)", cart[i], -0.5f, -0.4f);
        }
        for(int i = 1; i <= 3; i++){
            chute[i] = Prefab(Make("Truba" + i, null, 0, 0, "Truba"));
            var spawn = chute[i].AddComponent<SpawnCore>();
            (spawn.core0, spawn.core1, spawn.core2, spawn.core3) = (ore[0], ore[1], ore[2], ore[3]);
            // In the ore order Almaz, Iron, Med, Ugol, Truba1 gets {95, 80, 50, 0}, Truba2 gets
            // {94, 75, 45, 0} and Truba3 gets {93, 70, 40, 0}; their speeds are 1, 0.7 and 0.4.
            spawn.chans = new[] { 96 - i, 85 - 5 * i, 55 - 5 * i, 0 };
            spawn.s1 = spawn.s2 = spawn.s3 = spawn.s4 = silence;
            spawn.speed = 1.3f - 0.3f * i;
            chute[i].AddComponent<AudioSource>();
        }
        for(int i = 1; i <= 4; i++){
            // Shop names run one behind the prefab sold: item Vag1 sells cart[2] for 50 baks, Vag2
            // sells cart[3] for 200 and a crystal, and so on up to Vag4, which sells cart[5] for
            // 800 and 3 crystals.
            Item("Vag" + i, carts, true, cart[i + 1], 50 * i * i, i - 1);
        }
        Item("Trub2", chutes, false, chute[2], 100, 1);
        Item("Trub3", chutes, false, chute[3], 300, 3);
        // Find, FindWithTag and the frame loop skip inactive objects, so the shop and its chute
        // page are neither found nor started until they are activated.
        chutes.SetActive(false);
        shop.SetActive(false);

        Make("Svetofor01", null, -6, 1).AddComponent<SpriteRenderer>();
        // State calls the light green whenever an object named Green is live, and red otherwise.
        Make("Red", null, -6, 1.3f);
        Make("Green", null, -6, 0.7f);
        var spawner = Make("SpawnVagonetka", null, 0, 0).AddComponent<SpawnVagonetka>();
        (spawner.Truba1, spawner.Truba2, spawner.Truba3) = (chute[1], chute[2], chute[3]);
        (spawner.Vag1, spawner.Vag2, spawner.Vag3, spawner.Vag4, spawner.Vag5) = (cart[1], cart[2], cart[3], cart[4], cart[5]);
        var boosts = Make("SpawnBoost", null, 0, 0).AddComponent<SpawnBoost>();
        (boosts.Boost, boosts.X3) = (Pickup("Boost", true), Pickup("X3", false));
        boosts.Zomb = Prefab(Make("Zomb", null, 0, 0, "Zomb"));
        var monster = boosts.Zomb.AddComponent<Monster>();
        (monster.speed, monster.speedO, monster.die) = (0.02f, 5, silence);
        boosts.Zomb.AddComponent<AudioSource>();
        boosts.Zomb.AddComponent<Rigidbody2D>();
        boosts.Zomb.AddComponent<Collider2D>();
        // The tests expect the wheel to turn speed degrees about z each frame, so three frames
        // give -15.
        Make("Wheel", null, 6, -3).AddComponent<MoveWheel>().speed = -5;
        // The first frame spawns the saved cart and chute, the second starts them.
        Frame();
        Frame();
    }

    /// <summary>
    /// Position is set after the parent, so x and y are local to the parent (world coordinates at
    /// the root) and z is 0.
    /// </summary>
    static GameObject Make(string name, GameObject parent, float x, float y, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.parent = parent?.transform;
        g.transform.localPosition = new Vector3(x, y, 0);
        return g;
    }

    static GameObject Prefab(GameObject g)
    {
        Engine.Prefab(g);
        return g;
    }

    /// <summary>
    /// Each ore prefab is named and tagged with the same word, so click finds a copy by either one.
    /// </summary>
    static GameObject Ore(string tag)
    {
        var g = Prefab(Make(tag, null, 0, 0, tag));
        if(tag == "Almaz"){
            g.AddComponent<CoreAlmaz>();
            g.AddComponent<Animator>();
        }
        else{
            g.AddComponent<Core>();
        }
        return g;
    }

    static GameObject Pickup(string name, bool boost)
    {
        var g = Prefab(Make(name, null, 0, 0));
        g.AddComponent<Boost>().boost = boost;
        g.AddComponent<AudioSource>();
        g.AddComponent<SpriteRenderer>();
        return g;
    }

    static void Item(string name, GameObject page, bool isCart, GameObject obj, int costBaks, int costCrystals)
    {
        var item = Make(name, page, 0, 0).AddComponent<BuyItem>();
        (item.Vagonetka, item.obj, item.costBaks, item.costCrystals) = (isCart, obj, costBaks, costCrystals);
    }

    static void Page(string name, GameObject from, GameObject to)
    {
        var go = Make(name, from, 4, -2).AddComponent<GoShop>();
        (go.sh, go.ps) = (to, from);
    }

    static void Arrow(string name, GameObject shop, GameObject list, bool down)
    {
        var arrow = Make(name, shop, 5, down ? -1 : 1).AddComponent<MoveArrow>();
        (arrow.canvas, arrow.down, arrow.downs, arrow.ups) = (list, down, -2, 0);
    }

    // One frame, then the host's physics: ore lands in the cart on the frame after its Start, and a
    // zombie that has walked to the cart's x touches it.
    static void Frame(Action mouse = null, Action buttons = null)
    {
        Engine.Step(1 / 60f, mouse, buttons);
        var cart = GameObject.FindWithTag("Vagonetka");
        var body = cart?.GetComponent<Collider2D>();
        foreach(var core in Object.FindObjectsOfType<Core>()){
            if(!seen.Add(core) && landed.Add(core)) core.gameObject.SendMessage("OnTriggerEnter2D", body);
        }
        foreach(var zombie in Object.FindObjectsOfType<Monster>()){
            // Unlike ore, a zombie at or left of the cart is sent the message on every frame it
            // stays there.
            if(cart != null && zombie.transform.position.x <= cart.transform.position.x) zombie.gameObject.SendMessage("OnTriggerEnter2D", body);
        }
    }

    public static string Command(string line)
    {
        // Empty entries are dropped, so extra spaces don't count, and a blank line returns an
        // empty string.
        var word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if(word.Length == 0) return "";
        var camera = Camera.main;
        switch(word[0]){
        // Frames are Math.Round(seconds × 60): wait 0.3 runs 18, wait 0.05 runs 3 and wait 0.02
        // runs one.
        case "wait" when word.Length == 2 && float.TryParse(word[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds):
            for(int i = 0; i < Math.Round(seconds * 60); i++) Frame();
            return "";
        case "click" when word.Length <= 3:
            var at = new Vector3(camera.pixelWidth / 2f, camera.pixelHeight / 2f, 0);
            GameObject target = null;
            if(word.Length == 2){
                // Picks the first live object in scene order whose name is the word or the word
                // plus (Clone), or whose tag is the word.
                target = Object.FindObjectsOfType<Transform>().Select(t => t.gameObject)
                    .FirstOrDefault(g => g.name == word[1] || g.name == word[1] + "(Clone)" || g.tag == word[1]);
                if(target == null) return "no " + word[1] + " on screen\n";
                // For example, an object at world (-6, 1) lands at pixel (350, 525).
                at = camera.WorldToScreenPoint(target.transform.position);
            }
            else if(word.Length == 3 && !(float.TryParse(word[1], out at.x) && float.TryParse(word[2], out at.y))){
                return "click takes X Y in pixels\n";
            }
            Input.mousePosition = at;
            Input.pressed = true;
            // Only a named target gets OnMouseDown, in the step's mouse phase; other clicks reach
            // scripts through Input alone, which stays pressed for this one frame.
            Frame(() => target?.SendMessage("OnMouseDown"));
            return "";
        case "press" when word.Length == 2:
            // Find takes a live name or a Parent/Child path, so buttons on an inactive page are
            // reported missing.
            var button = GameObject.Find(word[1]);
            if(button == null) return "no " + word[1] + " on screen\n";
            Frame(null, () => button.SendMessage("Click"));
            return "";
        case "state" when word.Length == 1:
            return State();
        }
        // Unknown words, wrong argument counts and unparsable wait times all end here.
        return "unknown command: " + line + "\n";
    }

    static string State()
    {
        // Needs a live cart tagged Vagonetka and a live chute tagged Truba; without them the
        // lookups give null and this throws.
        var cart = GameObject.FindWithTag("Vagonetka");
        var load = cart.GetComponent<Vagonetka>();
        var chute = GameObject.FindWithTag("Truba").GetComponent<SpawnCore>();
        var popup = GameObject.Find("mony(Clone)/Moneys");
        // && binds tighter than ||, so the renderer test filters pickups alone, and every live
        // Monster and CoreAlmaz is listed.
        var screen = Object.FindObjectsOfType<MonoBehaviour>()
            .Where(b => b is Monster || b is CoreAlmaz || b is Boost && b.GetComponent<SpriteRenderer>().enabled)
            .Select(b => b.gameObject.name + " at " + F(b.transform.position.x) + " " + F(b.transform.position.y));
        return string.Join("\n",
            "money " + GameObject.Find("Canvas/Money").GetComponent<Text>().text + ", crystals " + GameObject.Find("Canvas/Crystals").GetComponent<Text>().text
                + (popup == null ? "" : ", sale popup " + popup.GetComponent<Text>().text),
            "cart " + cart.name + " x " + F(cart.transform.position.x) + " bag " + load.bag + "/" + load.MaxCore + " ugol " + load.ugol
                + " med " + load.med + " iron " + load.iron + " speed " + F(cart.GetComponent<MoveTruck>().speed),
            "light " + (GameObject.Find("Green") != null ? "green" : "red"),
            "chute " + chute.gameObject.name + " speed " + F(chute.speed) + " X3 " + chute.X3,
            "shop " + (GameObject.FindWithTag("Shop") != null ? "open" : "closed"),
            "on screen: " + string.Join(", ", screen), "");
    }

    /// <summary>
    /// Gives up to two decimals in the invariant culture: 0.1f gives 0.1, -4.386 gives -4.39 and 2
    /// gives 2.
    /// </summary>
    static string F(float f) => f.ToString("0.##", CultureInfo.InvariantCulture);
}
