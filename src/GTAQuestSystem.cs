using System;

public static class GTAQuestSystem
{
    /// <summary>
    /// Raised by BaseQuest.Completed with the quest's result.
    /// </summary>
    public static Action<bool> OnQuestCompleted;
}
