/*
 * Runs an AI walker and a jetpack in frames of 0.02 s. Between ticks it changes targets, inputs
 * and flags, then checks movement, facing and flame state.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;

public class CharacterTests : SceneTest
{
    [Fact]
    public void AiCharacterWalksToItsTargetAndFollowsIt()
    {
        AICharacterControl ai = Make<AICharacterControl>("Walker");
        ai.GetComponent<NavMeshAgent>().stoppingDistance = 0.5f;
        ai.SetTarget(new GameObject("Target").transform);
        ai.target.position = new Vector3(10, 0, 0);

        Engine.Tick(50);
        // 3.5 is the agent's default speed of 3.5 over 50 steps of 0.02 s. The target at x 10
        // stays well outside the 0.5 stopping distance.
        AssertNear(new Vector3(3.5f, 0, 0), ai.transform.position);
        AssertNear(Vector3.right, ai.transform.forward);
        Assert.False(ai.agent.updateRotation);

        ai.target.position = new Vector3(3.5f, 0, 10);
        Engine.Tick(10);
        AssertNear(Vector3.forward, ai.transform.forward);

        ai.SetTarget(null);
        Vector3 stop = ai.transform.position;
        Engine.Tick(10);
        AssertNear(stop, ai.transform.position);
    }

    /// <summary>
    /// Builds a character with a RagdollHelper and a jetpack child holding two flame particle
    /// systems.
    /// </summary>
    private static (GTAThirdPersonCharacter, JetPackWork, ParticleSystem[]) Jetpack()
    {
        GTAThirdPersonCharacter character = Make<GTAThirdPersonCharacter>("Character");
        character.gameObject.AddComponent<RagdollHelper>();
        JetPackWork jetpack = Make<JetPackWork>("Jetpack", character.gameObject);
        return (character, jetpack, new[] { Make<ParticleSystem>("Left", jetpack.gameObject), Make<ParticleSystem>("Right", jetpack.gameObject) });
    }

    [Fact]
    public void JetpackFlamesFollowHeldJumpOfCharacterThatCanFly()
    {
        var (character, _, flames) = Jetpack();
        // A zero move only records the held jump. The jump stays held over later ticks until Move
        // is called again.
        character.Move(Vector3.zero, false, true);
        Engine.Tick(1);
        Assert.DoesNotContain(flames, f => f.isPlaying);

        character.canFly = true;
        Engine.Tick(1);
        Assert.All(flames, f => Assert.True(f.isPlaying));

        character.GetComponent<RagdollHelper>().ragdolled = true;
        Engine.Tick(1);
        Assert.DoesNotContain(flames, f => f.isPlaying);

        character.GetComponent<RagdollHelper>().ragdolled = false;
        character.Move(Vector3.zero, false, false);
        Engine.Tick(1);
        Assert.DoesNotContain(flames, f => f.isPlaying);
    }

    [Fact]
    public void TimedJetpackStopsOnceWorkTimeIsUsedUp()
    {
        var (_, jetpack, flames) = Jetpack();
        Engine.Set(jetpack, "worksTime", true);
        // Four frames come to 0.08 s, under the 0.09 s work time; the fifth reaches 0.10 s, so the
        // flames are expected to stop then.
        Engine.Set(jetpack, "workTime", 0.09f);

        Engine.Tick(4);
        Assert.All(flames, f => Assert.True(f.isPlaying));
        Engine.Tick(1);
        Assert.DoesNotContain(flames, f => f.isPlaying);
    }
}
