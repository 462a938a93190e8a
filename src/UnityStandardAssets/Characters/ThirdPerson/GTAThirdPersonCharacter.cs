using UnityEngine;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    public class GTAThirdPersonCharacter : MonoBehaviour
    {
        public bool canFly;
        public float staminaParam;
        public bool IsJumpPressed { get; private set; }

        /// <summary>
        /// Turns to face the move and moves by it over the frame; a zero move stands still. jump is
        /// the jump being held.
        /// </summary>
        public void Move(Vector3 move, bool crouch, bool jump)
        {
            IsJumpPressed = jump;
            if (move.magnitude > 0)
            {
                transform.rotation = Quaternion.LookRotation(move);
                transform.position += move * Time.deltaTime;
            }
        }
    }
}
