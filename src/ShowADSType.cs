/// <summary>
/// The ways a rewarded video is offered; severalTimes asks through a dialog first.
/// </summary>
public enum ShowADSType
{
    always,
    severalTimes
}
