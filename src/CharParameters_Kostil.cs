using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

/// <summary>
/// The player's parameters; last Awake wins, as with ShipController.Inst.
/// </summary>
public class CharParameters_Kostil : MonoBehaviour
{
    public static CharParameters_Kostil inst;
    public GTAThirdPersonCharacter tpc;
    public float Max_stamina;

    private void Awake()
    {
        inst = this;
    }
}
