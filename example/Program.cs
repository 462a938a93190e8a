// The host's part: builds one scene from the game's components, runs frames, reports contacts and input.
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;

// Makes an object under parent; SetParent keeps the world pose, which is the origin here. With
// active false the object is switched off at once, so components added to it later get no Awake
// until it is activated.
GameObject Make(string name, Transform parent = null, bool active = true)
{
    GameObject go = new GameObject(name);
    go.transform.SetParent(parent);
    go.SetActive(active);
    return go;
}

GameObject player = Make("Player");
player.tag = "Player";
Collider playerCollider = player.AddComponent<Collider>();
player.AddComponent<CharInventory>().EnergyDrink = 1;
GTAThirdPersonCharacter character = player.AddComponent<GTAThirdPersonCharacter>();
// Stamina 20 is below Max_stamina 100, the case in which the tests expect a tap to spend a drink
// and refill stamina.
character.staminaParam = 20;
CharParameters_Kostil parameters = player.AddComponent<CharParameters_Kostil>();
parameters.tpc = character;
parameters.Max_stamina = 100;

ShipController ships = Make("Ships").AddComponent<ShipController>();
GameObject ship = Make("Ship", ships.transform), fires = Make("Fires", ships.transform);
// Engine.Set writes private fields by reflection. Awake already ran inside AddComponent, but Start
// waits for the first Tick, which comes after this wiring.
Engine.Set(ships, "_megatronShip", ship);
Engine.Set(ships, "_fires", fires);

GameObject mission = Make("BombMission");
mission.AddComponent<BaseQuest>();
mission.AddComponent<SpaceShipActivator>();
GameObject bomb = Make("Bomb", mission.transform, false);
GameObject savePointObject = Make("SavePoint", mission.transform, false);
SavePoint savePoint = savePointObject.AddComponent<SavePoint>();
Engine.Set(savePoint, "_bombPlace", bomb.transform);
// The explosion template stays inactive, so it runs no messages itself; copies made by Instantiate
// start active.
Engine.Set(savePoint, "_prefabParticles", Make("Explosion", null, false));
GameObject bombTrigger = Make("BombTrigger", mission.transform);
BombPlaced bombPlaced = bombTrigger.AddComponent<BombPlaced>();
Engine.Set(bombPlaced, "_bombModel", bomb);
Engine.Set(bombPlaced, "_savePoint", savePointObject);

Make("Camera").AddComponent<TakeScreenshot>();

GameObject drinkButton = Make("DrinkButton");
drinkButton.AddComponent<Button>();
UseEnergetic useEnergetic = drinkButton.AddComponent<UseEnergetic>();
Make("Amount", drinkButton.transform).AddComponent<Text>();
Engine.Set(useEnergetic, "_amountImage", Make("AmountImage", drinkButton.transform).AddComponent<Image>());
Engine.Set(useEnergetic, "_adsImage", Make("AdsImage", drinkButton.transform).AddComponent<Image>());

Engine.Tick(1);
System.Console.WriteLine($"Start: ship shown {ship.activeSelf}, fires shown {fires.activeSelf}");

// TriggerEnter calls OnTriggerEnter at once, and the Tick after it lets per-frame code react
// before printing.
Engine.TriggerEnter(bombTrigger, playerCollider);
Engine.Tick(1);
System.Console.WriteLine($"Player at the bomb trigger: bomb shown {bomb.activeSelf}, save point shown {savePointObject.activeSelf}, trigger on {bombTrigger.activeSelf}");

Engine.TriggerEnter(savePointObject, playerCollider);
Engine.Tick(1);
// Nothing here clears PlayerPrefs.txt, so this value can carry over from an earlier run.
System.Console.WriteLine($"Player at the save point: ship shown {ship.activeSelf}, SpaceShipEnabled = {PlayerPrefs.GetInt("SpaceShipEnabled")}");

// Input.GetKeyDown sees the key only during the next Tick.
Engine.PressKey(KeyCode.Backslash);
Engine.Tick(1);

drinkButton.GetComponent<Button>().onClick.Invoke();
System.Console.WriteLine($"Drink tapped: drinks {player.GetComponent<CharInventory>().EnergyDrink}, stamina {character.staminaParam}");
