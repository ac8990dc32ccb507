using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameController.ZombieCreateStates;

// One class: the stand-in's scene is static.
public class Tests
{
    GameObject player;
    GameController game;

    public Tests()
    {
        Engine.Reset();
        player = new GameObject("Player") { tag = "Player" };
        game = new GameObject("Game").AddComponent<GameController>();
        game.Zombies = new[] { Blank("Zombie") };
        game.car = new[] { Blank("Car") };
        game.NormalZombie = new[] { Blank("Normal") };
        game.playerCars = new[] { Blank("Car0"), Blank("Car1") };
        game.explosionPrefab = Blank("Boom");
    }

    static GameObject Blank(string name)
    {
        var prefab = new GameObject(name);
        prefab.SetActive(false);
        return prefab;
    }

    Transform[] Live(string name) => Engine.Scene.Where(g => g.activeSelf && g.name == name).Select(g => g.transform).ToArray();

    void At(float z)
    {
        player.transform.position = new(0, 0, z);
        Engine.Frame(1f / 60);
    }

    void Run(float seconds)
    {
        // Sixty frames per second, so Run(5.1f) passes about 306 frames, enough for a five-second
        // timer.
        for (int i = 0; i < seconds * 60; i++)
            Engine.Frame(1f / 60);
    }

    [Theory, InlineData("Player", "Player"), InlineData("Untagged", "Car1")]
    public void PlayerIsTaggedObjectElseSavedCar(string tag, string used)
    {
        // With the tag removed no player is found, so the entry at the saved VehicleIndex, here
        // Car1, is used.
        player.tag = tag;
        PlayerPrefs.SetInt("VehicleIndex", 1);
        At(0);
        Assert.Equal(used, game.playerobject.name);
    }

    [Theory, InlineData(6, true), InlineData(5, false)]
    public void TutorialSkippedAboveFiveCounts(int count, bool skipped)
    {
        PlayerPrefs.SetInt("Infocount", count);
        var tutorial = new GameObject("Tutorial").AddComponent<TutorialController>();
        tutorial.tutorial_info = new GameObject("Info");
        At(0);
        Assert.Equal((skipped, !skipped), (game.isGameStarted, tutorial.tutorial_info.activeSelf));
    }

    [Fact]
    public void NothingSpawnsOutOfPlay()
    {
        At(0);
        At(100);
        game.onGameStart();
        game.onGameStartOff();
        At(200);
        game.onGameStart();
        game.isgameOver = true;
        At(300);
        Assert.Empty(Live("Car").Concat(Live("Zombie")));
    }

    [Fact]
    public void CarEvery35UnitsFor15Seconds()
    {
        At(10);
        game.onGameStart();
        At(45);
        Assert.Empty(Live("Car"));
        // The first car comes once the player is more than 35 past the start point of 10, and it
        // is placed 50 ahead: 46 + 50 = 96.
        At(46);
        Assert.Equal(new Vector3(0, 0, 96), Live("Car").Single().position);
        Run(14.9f);
        Assert.Single(Live("Car"));
        // The car lasts about 15 seconds: it is still there at 14.9 and gone by 15.1.
        Run(0.2f);
        Assert.Empty(Live("Car"));
    }

    [Fact]
    public void ZombiesLeftRightMiddleTwoASide()
    {
        At(0);
        game.onGameStart();
        At(40);
        Assert.Empty(Live("Zombie"));
        for (int z = 40; z <= 240; z += 40)
        {
            // Waiting 5.1 seconds here lets the timed switch to the right side happen, so later
            // zombies, such as the one at z 190, stand at x 3.5.
            if (z == 160)
                Run(5.1f);
            At(z);
            At(z);
        }
        var zombies = Live("Zombie");
        Assert.Equal((4, new Vector3(-2.5f, -0.355f, 80), new Vector3(3.5f, -0.406f, 190)), (zombies.Length, zombies[0].position, zombies[2].position));
        Run(5.1f);
        // Another 5.1 seconds moves to the middle, where normal zombies land between x -2 and 3
        // and 20 to 49 ahead of z 280.
        Assert.Equal(middle, game.presentstate);
        At(280);
        At(280);
        Assert.All(Live("Normal"), t => Assert.True(t.position is { x: >= -2 and <= 3, y: -0.406f, z: >= 300 and <= 329 }));
        Run(5.1f);
        Assert.Equal(left, game.presentstate);
    }

    [Fact]
    public void BloodFadesThenHides()
    {
        game.Blood = new[] { Blank("Blood").AddComponent<Image>(), Blank("Blood").AddComponent<Image>() };
        foreach (var image in game.Blood)
            image.enabled = false;
        // StartBlood enables one image, which reaches about half alpha after a second and is then
        // hidden with its color reset to opaque white.
        game.StartBlood();
        var shown = game.Blood.Single(b => b.enabled);
        Run(1);
        Assert.InRange(shown.color.a, 0.45f, 0.55f);
        Run(1.1f);
        Assert.Equal((false, new Color(1, 1, 1, 1)), (shown.enabled, shown.color));
    }

    [Fact]
    public void ExplosionAtPosAndRot()
    {
        var rot = new Quaternion(0, 1, 0, 0);
        game.CreateExplosion(new Vector3(1, 2, 3), rot);
        var explosion = Live("Boom").Single();
        Assert.Equal((new Vector3(1, 2, 3), rot), (explosion.position, explosion.rotation));
    }

    [Fact]
    public void RoadMovesOnlyForPlayer()
    {
        var road = new GameObject("Road");
        road.transform.rotation = new Quaternion(0.7071068f, 0, 0, 0.7071068f);
        var way = road.AddComponent<Waygenerator>();
        way.Way = road;
        way.Distance = 100;
        // The road's own collider is untagged, so it does not move the road.
        road.SendMessage("OnTriggerEnter", road.AddComponent<Collider>());
        Assert.Equal(0, road.transform.position.z);
        road.SendMessage("OnTriggerEnter", new GameObject("Car") { tag = "PlayerCar" }.AddComponent<Collider>());
        // A PlayerCar hit moves the road to z 200 with Distance 100; three decimal places absorb
        // the rounded rotation.
        Assert.Equal(200, road.transform.position.z, 3);
    }
}
