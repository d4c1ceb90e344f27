// One test a job, played through the example's scene and typed commands as the program joins the
// scripts. The tests share the one scene, so they run one after another (one class).
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// xUnit builds a fresh instance for each test and disposes it afterwards, so every test gets its
/// own temporary prefs file, deleted when the test ends.
/// </summary>
public class GameTests : IDisposable
{
    public GameTests() => PlayerPrefs.file = Path.GetTempFileName();

    public void Dispose() => File.Delete(PlayerPrefs.file);

    /// <summary>
    /// Writes prefs as KEY=VALUE lines (none by default), loads the scene, then stops the chute
    /// from dropping anything.
    /// </summary>
    static void Launch(string prefs = "")
    {
        File.WriteAllText(PlayerPrefs.file, prefs);
        Host.Load();
        Always(4);
    }

    static void Run(params string[] commands)
    {
        foreach(var command in commands){
            // Any error text, including an unknown command, fails the test.
            Assert.Equal("", Host.Command(command));
        }
    }

    static GameObject Cart => GameObject.FindWithTag("Vagonetka");
    static Vagonetka Load => Cart.GetComponent<Vagonetka>();
    static SpawnCore Chute => GameObject.FindWithTag("Truba").GetComponent<SpawnCore>();
    static int Ores => Object.FindObjectsOfType<Core>().Length;
    static string Text(string path) => GameObject.Find(path).GetComponent<Text>().text;

    // Every roll drops core`slot` (4: nothing); the wait lets a new chute's first drop fall.
    static void Always(int slot, float speed = 100)
    {
        // Slot 2 gives {101, 101, -1, -1}, slot 4 gives all 101 and slot 0 all -1; the wait runs
        // 18 frames.
        Chute.chans = Enumerable.Range(0, 4).Select(i => i < slot ? 101 : -1).ToArray();
        Chute.speed = speed;
        Run("wait 0.3");
    }

    [Fact]
    public void LaunchBringsBackTheSavedCartChuteAndMoney()
    {
        Launch();
        Assert.Equal(("Vag1(Clone)", "Truba1(Clone)", "0"), (Cart.name, Chute.gameObject.name, Text("Canvas/Money")));

        // Saved shop names run one behind the prefab, so Vag2 brings back Vag3, while Trub3 brings
        // back Truba3.
        Launch("Vagonetka=Vag2\nTruba=Trub3\nBaks=42\nCrystal=3\n");
        Assert.Equal(("Vag3(Clone)", "Truba3(Clone)"), (Cart.name, Chute.gameObject.name));
        Assert.Equal(("42", "3"), (Text("Canvas/Money"), Text("Canvas/Crystals")));
        // One frame after the change, the value must already be in the file, because the reload
        // reads the file afresh.
        Load.baks = 50;
        Run("wait 0.02");
        Host.Load();
        Assert.Equal("50", Text("Canvas/Money"));
    }

    [Fact]
    public void ChuteDropsOnClicksAndInTimeWhileTheCartIsParkedAndNotFull()
    {
        Launch();
        // Ugol drops on every roll at speed 1; after the click's drop, the next one comes between
        // 0.9 and 1.1 seconds later.
        Always(3, 1);
        int start = Ores;
        Run("click");
        Assert.Equal(start + 1, Ores);
        Run("wait 0.9");
        Assert.Equal(start + 1, Ores);
        Run("wait 0.2");
        Assert.Equal(start + 2, Ores);

        Always(0);
        // Three clicks leave a single diamond and no new Core, so a diamond is not counted as ore.
        Run("click", "click", "click");
        Assert.Single(GameObject.FindObjectsOfType<CoreAlmaz>());
        Assert.Equal(start + 2, Ores);

        Always(3);
        Load.bag = Load.MaxCore;
        Run("click");
        Load.bag = 0;
        // Neither a full cart nor an empty one moved off its parked spot gets a drop.
        Cart.transform.position = new Vector3(-1, 0.11f, 13.4f);
        Run("click");
        Assert.Equal(start + 2, Ores);
    }

    [Fact]
    public void OreCountsByItsTagAndFillsTheCartUpToItsLimits()
    {
        Launch();
        Load.lim = 100;
        foreach(var slot in new[] { 1, 2, 3 }){
            Always(slot);
            Run("click", "wait 0.05");
        }
        // A repeated trigger on ore already in the cart changes no count.
        Load.ruds[0].SendMessage("OnTriggerEnter2D", Cart.GetComponent<Collider2D>());
        Assert.Equal((1, 1, 1, 3), (Load.iron, Load.med, Load.ugol, Load.bag));
        Assert.All(Load.ruds, ore => Assert.Equal(Cart.transform, ore.transform.parent));

        // With one place left, a tripled drop counts three ugol, but the bag stops at MaxCore.
        Load.bag = Load.MaxCore - 1;
        Chute.X3 = true;
        Run("click", "wait 0.05");
        Assert.Equal((4, Load.MaxCore), (Load.ugol, Load.bag));

        Chute.X3 = false;
        // With the bag at lim, one more ore still counts and the bag reaches 6, but that ore's
        // object is destroyed.
        Load.bag = 5;
        Load.lim = 5;
        Run("click", "wait 0.05");
        Assert.Equal((5, 6), (Load.ugol, Load.bag));
        Assert.True(Load.ruds.Last() == null);
    }

    [Fact]
    public void FullCartIsSentSoldAndRollsBackWithTheMoney()
    {
        Launch();
        Always(1);
        Run("click", "wait 0.05");
        var ore = Load.ruds.Single();
        (Load.ugol, Load.med, Load.bag) = (4, 2, Load.MaxCore);
        // Clicking a full cart turns the light green; the sale shows 17 in the popup first, and
        // the money reaches 17 only after the cart is back.
        Run("click");
        Assert.NotNull(GameObject.Find("Green"));
        Run("wait 2.6");
        Assert.True(Cart.transform.position.x >= 11);
        Assert.True(ore == null);
        Assert.Equal(("17", "0"), (Text("mony(Clone)/Moneys"), Text("Canvas/Money")));
        Run("wait 2");
        Assert.True(Cart.transform.position.x < 11);
        Assert.NotNull(GameObject.Find("Red"));
        Assert.Null(GameObject.Find("Green"));
        Run("wait 5");
        Assert.Equal((17, 0), (Load.baks, Load.bag));
        Assert.Null(GameObject.Find("mony(Clone)"));
    }

    [Fact]
    public void ClickSendsNothingWhenTheCartIsNotFullLeftOfTheFieldOrTheShopIsOpen()
    {
        Launch();
        Always(3);
        Load.bag = 3;
        Run("click");
        Load.bag = Load.MaxCore;
        // These are three clicks that must not send the cart: one with the bag below MaxCore, one
        // at world x -10.53 (pixel 10) and one with the shop open; the cart stays at x -4.39.
        Run("click 10 450", "press ShopButton", "click", "wait 0.5");
        Assert.Equal(-4.39f, Cart.transform.position.x);
        Run("press ShopButton", "click", "wait 0.5");
        Assert.True(Cart.transform.position.x > -4.39f);
    }

    [Fact]
    public void ClickedDiamondGivesACrystal()
    {
        Launch();
        Always(0);
        // Two clicks on the diamond give one crystal, and the diamond is destroyed between 1.4 and
        // 1.55 seconds later.
        Run("click", "wait 0.05", "click Almaz", "click Almaz");
        var diamond = GameObject.FindWithTag("Almaz");
        Assert.Equal((1, "TakeAlmaz"), (Load.crystals, diamond.GetComponent<Animator>().state));
        Run("wait 1.4");
        Assert.False(diamond == null);
        Run("wait 0.15");
        Assert.True(diamond == null);
    }

    [Fact]
    public void PickupsBoostTheSpeedsOrTripleTheDrops()
    {
        Launch();
        var spawner = GameObject.Find("SpawnBoost").GetComponent<SpawnBoost>();
        var x3 = spawner.X3;
        // Both pickup slots now hold Boost, so whichever spawns is a Boost; none appears before
        // 29.5 s.
        spawner.X3 = spawner.Boost;
        Run("wait 29.5");
        Assert.Empty(Object.FindObjectsOfType<Boost>());
        Run("wait 0.3", "click Boost", "click Boost");
        var truck = Cart.GetComponent<MoveTruck>();
        // The boost sets the cart speed to 2 and the chute speed to 0.1; after 4.1 s they are back
        // to Vag1's 0.1 and Always's 100.
        Assert.Equal((2, 0.1f), (truck.speed, Chute.speed));
        Run("wait 4.1");
        Assert.Equal((0.08f + 0.02f, 100f), (truck.speed, Chute.speed));

        // The X3 prefab kept aside is placed by hand, and click finds its copy by the name
        // X3(Clone).
        Object.Instantiate(x3, new Vector3(1, 1, -8), Quaternion.identity);
        Always(3);
        (Load.bag, Load.lim) = (0, 100);
        Run("click X3");
        Assert.True(Chute.X3);
        int start = Ores;
        Run("click");
        Assert.Equal(start + 3, Ores);
        Run("wait 11");
        Assert.False(Chute.X3);
    }

    [Fact]
    public void ZombieComesIsKilledByThreeClicksOrTakesAThirdOfTheMoney()
    {
        Launch("Baks=90\n");
        int seconds = 0;
        // Waits up to 170 s, one second at a time, and the zombie must come between 15 and 160
        // seconds.
        while(GameObject.Find("Zomb(Clone)") == null && seconds++ < 170){
            Run("wait 1");
        }
        Assert.InRange(seconds, 15, 160);
        var zombie = GameObject.Find("Zomb(Clone)");
        float x = zombie.transform.position.x;
        Run("click Zomb", "wait 0.2");
        Assert.True(zombie.transform.position.x > x);
        Run("click Zomb", "click Zomb", "wait 0.05");
        Assert.True(zombie == null);
        Assert.Equal((1, 90), (Load.crystals, Load.baks));

        var spawner = GameObject.Find("SpawnBoost").GetComponent<SpawnBoost>();
        // Within 2 s this zombie reaches the cart, takes a third of the 90 baks and is gone.
        Object.Instantiate(spawner.Zomb, new Vector3(-3, 0.27f, 13.7f), Quaternion.identity);
        Run("wait 2");
        Assert.Equal((60, 0), (Load.baks, Object.FindObjectsOfType<Monster>().Length));
    }

    [Fact]
    public void ShopOpensClosesAndSwitchesAndScrollsItsPages()
    {
        Launch();
        Run("press ShopButton");
        Assert.True(Cart.GetComponent<MoveTruck>().shop);
        Run("press ToChutes");
        // While the chute page is shown, the carts page is inactive, so its items can't be found.
        Assert.Equal("no Vag1 on screen\n", Host.Command("press Vag1"));
        Run("press ToCarts", "press Down");
        Assert.Equal(-2, GameObject.Find("Carts").transform.localPosition.y);
        Run("press Up");
        Assert.Equal(0, GameObject.Find("Carts").transform.localPosition.y);
        Run("press ShopButton");
        Assert.Null(GameObject.FindWithTag("Shop"));
        Assert.False(Cart.GetComponent<MoveTruck>().shop);
    }

    [Fact]
    public void BuyingReplacesTheCartOrChuteAndIsFreeOnceBought()
    {
        Launch("Baks=100\n");
        // Item Vag2 costs 200, so with 100 baks nothing changes; item Vag1 costs 50 and brings
        // cart Vag2.
        Run("press ShopButton", "press Vag2", "wait 0.05");
        Assert.Equal(("Vag1(Clone)", 100), (Cart.name, Load.baks));
        Run("press Vag1", "wait 0.05");
        Assert.Equal(("Vag2(Clone)", 50, "Vag1"), (Cart.name, Load.baks, PlayerPrefs.GetString("Vagonetka")));
        var cart = Cart;
        // A bought cart is free again, and buying it replaces the current cart with a new copy.
        Run("press Vag1", "wait 0.05");
        Assert.Equal(50, Load.baks);
        Assert.True(cart == null);

        (Load.baks, Load.crystals) = (100, 1);
        Run("press ToChutes", "press Trub2", "wait 0.05");
        Assert.Equal(("Truba2(Clone)", 0, 0, "Trub2"), (Chute.gameObject.name, Load.baks, Load.crystals, PlayerPrefs.GetString("Truba")));
        Run("press ShopButton");
        Always(3);
        int bag = Load.bag;
        Run("click", "wait 0.05");
        Assert.Equal(bag + 1, Load.bag);
        Load.bag = Load.MaxCore;
        Run("click", "wait 0.5");
        Assert.True(Cart.transform.position.x > -4.39f);
    }

    [Fact]
    public void WheelTurnsEveryFrame()
    {
        Launch();
        var wheel = GameObject.Find("Wheel").transform;
        var before = wheel.rotation;
        Run("wait 0.05");
        // Three frames at speed -5 make one turn of -15 degrees about z, checked to four decimals.
        var turn = Quaternion.Euler(new Vector3(0, 0, 3 * wheel.GetComponent<MoveWheel>().speed));
        Assert.Equal((before * turn).z, wheel.rotation.z, 4);
        Assert.NotEqual(before.z, wheel.rotation.z);
    }
}
