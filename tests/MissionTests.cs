/*
 * Tests for the bomb-and-save-point mission, run against a scripted engine. Each test builds its
 * scene through the Mission helper, or wires objects by hand, and sets private fields by name with
 * Engine.Set. It then fires trigger entries with the player collider and checks the results:
 * active flags, saved PlayerPrefs values, quest completion events and spawned effects. Because
 * PlayerPrefs survive Engine.Clear, one test can fake a game restart.
 */
using System;
using UnityEngine;
using Xunit;

public class MissionTests : SceneTest
{
    /// <summary>
    /// Tagged "Player" in the constructor, so the triggers under test treat it as the player and
    /// not as some other collider.
    /// </summary>
    private readonly Collider _player;
    private GameObject _ship, _fires, _savePoint;

    public MissionTests()
    {
        _player = Make<Collider>("Player");
        _player.gameObject.tag = "Player";
    }

    /// <summary>
    /// The ship, its fires and a save point under a quest, with the given reaction to the quest.
    /// </summary>
    private Component Mission(Type reaction)
    {
        ShipController ships = Make<ShipController>("Ships");
        _ship = new GameObject("Ship");
        _fires = new GameObject("Fires");
        Engine.Set(ships, "_megatronShip", _ship);
        Engine.Set(ships, "_fires", _fires);
        BaseQuest quest = Make<BaseQuest>("Quest");
        SavePoint savePoint = Make<SavePoint>("SavePoint", quest.gameObject);
        _savePoint = savePoint.gameObject;
        Transform bombPlace = new GameObject("BombPlace").transform;
        bombPlace.position = new Vector3(1, 2, 3);
        bombPlace.rotation = Quaternion.AngleAxis(30, Vector3.up);
        Engine.Set(savePoint, "_bombPlace", bombPlace);
        GameObject effect = new GameObject("Effect") { tag = "Effect" };
        effect.SetActive(false);
        Engine.Set(savePoint, "_prefabParticles", effect);
        Component reactor = reaction == null ? null : new GameObject("Reaction").AddComponent(reaction);
        Engine.Tick(1);
        return reactor;
    }

    [Fact]
    public void PlayerEnteringBombTriggerShowsBombAndSavePointOnce()
    {
        BombPlaced trigger = Make<BombPlaced>("BombTrigger");
        GameObject bomb = new GameObject("Bomb"), savePoint = new GameObject("SavePoint");
        bomb.SetActive(false);
        savePoint.SetActive(false);
        Engine.Set(trigger, "_bombModel", bomb);
        Engine.Set(trigger, "_savePoint", savePoint);

        Engine.TriggerEnter(trigger.gameObject, Make<Collider>("Rock"));
        // A non-player collider must change nothing, and the trigger object must stay active.
        Assert.False(bomb.activeSelf || savePoint.activeSelf || !trigger.gameObject.activeSelf);

        Engine.TriggerEnter(trigger.gameObject, _player);
        Assert.True(bomb.activeSelf && savePoint.activeSelf);
        Assert.False(trigger.gameObject.activeSelf);
    }

    [Fact]
    public void PlayerAtSavePointSpawnsEffectAndCompletesQuest()
    {
        Mission(null);
        bool? result = null;
        Action<bool> listener = success => result = success;
        // The listener is removed right after the trigger, because the event is static and would
        // otherwise outlive this test.
        GTAQuestSystem.OnQuestCompleted += listener;

        Engine.TriggerEnter(_savePoint, _player);
        GTAQuestSystem.OnQuestCompleted -= listener;

        Assert.True(result);
        // The spawned effect is found by the tag it copies from the prefab.
        GameObject spawned = GameObject.FindGameObjectWithTag("Effect");
        AssertNear(new Vector3(1, 2, 3), spawned.transform.position);
        AssertNear(Quaternion.AngleAxis(30, Vector3.up) * Vector3.forward, spawned.transform.forward);
        // The effect still exists after 95 ticks and is gone by 105, which bounds its lifetime
        // between those two values.
        Engine.Tick(95);
        Assert.True(spawned);
        Engine.Tick(10);
        Assert.False(spawned);
    }

    [Fact]
    public void CompletedQuestRevealsShip()
    {
        Mission(typeof(SpaceShipActivator));
        Assert.False(_ship.activeSelf);

        Engine.TriggerEnter(_savePoint, _player);

        Assert.Equal(1, PlayerPrefs.GetInt("SpaceShipEnabled"));
        Assert.True(_ship.activeSelf);
    }

    [Fact]
    public void CompletedQuestShowsFiresAndLeavesShipFlag()
    {
        Mission(typeof(SpaceShipDestroy));

        Engine.TriggerEnter(_savePoint, _player);

        Assert.Equal(1, PlayerPrefs.GetInt("FireShipEnabled"));
        Assert.True(_fires.activeSelf);
        Assert.False(_ship.activeSelf);
        // SpaceShipDestroy sets only the fire flag, so the ship flag keeps its default of 0.
        Assert.Equal(0, PlayerPrefs.GetInt("SpaceShipEnabled"));
    }

    [Theory]
    [InlineData(typeof(SpaceShipActivator), "SpaceShipEnabled")]
    [InlineData(typeof(SpaceShipDestroy), "FireShipEnabled")]
    public void DestroyedReactionNoLongerReacts(Type reaction, string flag)
    {
        // Once the reaction object is destroyed, its flag must stay at its default of 0 after the
        // quest completes.
        GameObject.Destroy(Mission(reaction).gameObject);

        Engine.TriggerEnter(_savePoint, _player);

        Assert.Equal(0, PlayerPrefs.GetInt(flag));
    }

    [Fact]
    public void ShipStateOnStartFollowsFlagsSavedBeforeRestart()
    {
        Mission(typeof(SpaceShipActivator));
        Assert.False(_ship.activeSelf || _fires.activeSelf);
        Engine.TriggerEnter(_savePoint, _player);

        // Engine.Clear empties the scene but keeps PlayerPrefs, so the rebuilt mission with no
        // reaction must restore the ship from the saved flag alone.
        Engine.Clear();
        Mission(null);

        Assert.True(_ship.activeSelf);
        Assert.False(_fires.activeSelf);
    }
}
