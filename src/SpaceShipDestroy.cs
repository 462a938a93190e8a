/*
 * Any successful quest completion saves the FireShipEnabled flag, so ShipController.Inst then
 * shows the fires object.
 */
using UnityEngine;

public class SpaceShipDestroy : MonoBehaviour
{
    void Start()
    {
        GTAQuestSystem.OnQuestCompleted += GTAQuestSystem_OnQuestCompleted;
    }
    
    private void GTAQuestSystem_OnQuestCompleted(bool success)
    {
        if (success)
        {
            PlayerPrefs.SetInt("FireShipEnabled",1);
            ShipController.Inst.ShipActivator();
        }
    }

    private void OnDestroy()
    {
        // Removing the handler keeps the static event from calling a destroyed component.
        GTAQuestSystem.OnQuestCompleted -= GTAQuestSystem_OnQuestCompleted;
    }
}
