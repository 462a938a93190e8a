/*
 * Any successful quest completion saves the SpaceShipEnabled flag and refreshes the objects
 * through ShipController.Inst.
 */
using UnityEngine;

public class SpaceShipActivator : MonoBehaviour
{
    
    void Start()
    {
        GTAQuestSystem.OnQuestCompleted += GTAQuestSystem_OnQuestCompleted;
    }
    
    private void GTAQuestSystem_OnQuestCompleted(bool success)
    {
        if (success)
        {
            PlayerPrefs.SetInt("SpaceShipEnabled",1);
            ShipController.Inst.ShipActivator();
        }
    }

    private void OnDestroy()
    {
        // Unsubscribing keeps the static event from calling into a destroyed component.
        GTAQuestSystem.OnQuestCompleted -= GTAQuestSystem_OnQuestCompleted;
    }
}
