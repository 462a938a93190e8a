using UnityEngine;

/// <summary>
/// A mission; its result reaches every listener of GTAQuestSystem.OnQuestCompleted.
/// </summary>
public class BaseQuest : MonoBehaviour
{
    public void Completed(bool success)
    {
        GTAQuestSystem.OnQuestCompleted?.Invoke(success);
    }
}
