// Does the engine's part: builds the scene the editor would hold, runs frames, presses start and delivers the trigger.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The art is missing: blank, inactive placeholders.
GameObject Blank(string name)
{
    var prefab = new GameObject(name);
    prefab.SetActive(false);
    return prefab;
}
// Counts active objects whose name begins with the prefix: "Car" matches copies of Car1 and Car2
// but not PlayerCar, and "Zombie" leaves out NormalZombie.
int Live(string name) => Engine.Scene.Count(g => g.activeSelf && g.name.StartsWith(name));

var player = new GameObject("Player") { tag = "Player" };
var hit = player.AddComponent<Collider>();
var game = new GameObject("Game").AddComponent<GameController>();
game.Zombies = new[] { Blank("Zombie") };
game.car = new[] { Blank("Car1"), Blank("Car2") };
game.NormalZombie = new[] { Blank("NormalZombie") };
game.playerCars = new[] { Blank("PlayerCar") };
game.explosionPrefab = Blank("Explosion");
game.Blood = new[] { Blank("Blood").AddComponent<Image>(), Blank("Blood").AddComponent<Image>() };
var tutorial = new GameObject("Tutorial").AddComponent<TutorialController>();
tutorial.tutorial_info = new GameObject("tutorial_info");
tutorial.hud = new GameObject("hud");
var road = new GameObject("Road");
road.transform.position = new Vector3(0, 0, 100);
road.transform.rotation = new Quaternion(0.7071068f, 0, 0, 0.7071068f); // its Y axis along the world's z
var way = road.AddComponent<Waygenerator>();
way.Way = road;
way.Distance = 100;

// Thirty seconds at 60 frames a second; the player moves 20 units a second, so it ends near z 600.
for (int frame = 1; frame <= 30 * 60; frame++)
{
    player.transform.Translate(0, 0, 20f / 60);
    // At two seconds the tutorial panel is hidden and the game is started, as pressing start would
    // do.
    if (frame == 2 * 60)
    {
        tutorial.tutorial_info.SetActive(false);
        game.onGameStart();
    }
    // Stands in for physics: while the player is at or past the road, the road gets the player's
    // collider every frame.
    if (player.transform.position.z >= road.transform.position.z)
        road.SendMessage("OnTriggerEnter", hit);
    Engine.Frame(1f / 60);
    if (frame % 60 == 0)
        Console.WriteLine($"t={Time.time:0}s z={player.transform.position.z:0} {game.presentstate} cars={Live("Car")} zombies={Live("Zombie")} normal={Live("NormalZombie")} road z={road.transform.position.z:0}");
}
