/*
 * Drives the child particle systems on each physics step. In timed mode the particles play until
 * currentTime passes workTime. Otherwise they play only while the parent character can fly, jump
 * is held and the character is not ragdolled.
 */
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

public class JetPackWork : MonoBehaviour
{
    ParticleSystem[] particles;
    GTAThirdPersonCharacter player;

    [SerializeField] private bool worksTime;
    [SerializeField] private float workTime;
    private float currentTime;
    
    void Start()
    {
        particles = GetComponentsInChildren<ParticleSystem>();
        player = GetComponentInParent<GTAThirdPersonCharacter>();
        currentTime = 0;
    }
    
    void FixedUpdate()
    {
        // The timer only advances in timed mode and is never reset after Start.
        if (worksTime) currentTime += Time.fixedDeltaTime;
        foreach (var par in particles)
        {
            if (worksTime)
            {
                par.Play();
                // Once the time has passed, each step calls Play and then Stop, so the particles
                // end each step stopped.
                if (currentTime > workTime) par.Stop();
            }
            else
            {
                if (player.canFly)
                {
                    // Either releasing jump or entering ragdoll stops the jets.
                    if (player.IsJumpPressed == false || player.GetComponent<RagdollHelper>().ragdolled)
                    {
                        par.Stop();
                    }
                    else
                    {
                        par.Play();
                    }
                }
                else
                {
                    par.Stop();
                }
            }
        }
    }
}
