using UnityEngine;

/// <summary>
/// The car's inputs: steering, throttle and brake.
/// </summary>
public class GTAVehicleAdapter : MonoBehaviour
{
    public float HorizontalAxis;
    public float VerticalAxis;
    public float BrakeAxis;
}
