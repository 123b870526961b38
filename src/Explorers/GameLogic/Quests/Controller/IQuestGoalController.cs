/*
 * Pairs a quest goal record with a check run for each QuestProgress event, returning a bool.
 */
using Explorers.GameLogic.Quests.Records;

namespace Explorers.GameLogic.Quests.Controller
{
    #region Interface: IQuestGoalController

    public interface IQuestGoalController
    {
        IQuestGoalRecord Record { get; }

        bool CheckProgressEvent(QuestProgress progress);
    }

    #endregion
}
