using UnityEngine;
using UnityEngine.AI;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    [RequireComponent(typeof (NavMeshAgent))]
    [RequireComponent(typeof (GTAThirdPersonCharacter))]
    public class AICharacterControl : MonoBehaviour
    {
        public NavMeshAgent agent { get; private set; }             // the navmesh agent required for the path finding
        public GTAThirdPersonCharacter character { get; private set; } // the character we are controlling
        public Transform target;                                    // target to aim for


        private void Start()
        {
	        
            // get the components on the object we need ( should not be null due to require component so no need to check )
            agent = GetComponentInChildren<NavMeshAgent>();
            character = GetComponent<GTAThirdPersonCharacter>();

	        // The character turns itself from the move vector; the agent rotating as well would
	        // fight that.
	        agent.updateRotation = false;
	        agent.updatePosition = true;


        }


        private void Update()
        {
            if (target != null)
            {
                // The destination is refreshed every frame, so a moving target is followed.
                agent.SetDestination(target.position);
                // desiredVelocity is the steering direction; the character applies the actual
                // motion.
                character.Move(agent.desiredVelocity, false, false);
            }
            else
                character.Move(Vector3.zero, false, false);
        }


        public void SetTarget(Transform target)
        {
            this.target = target;
        }
    }
}
