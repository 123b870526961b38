/*
 * State of one goal: asset id, quest settings, Progress and Value, plus a finished check and a
 * bool-returning progress report.
 */
namespace Explorers.GameLogic.Quests.Records
{
    #region Interface: IQuestGoalRecord

    public interface IQuestGoalRecord
    {
        string AssetId { get; }

        QuestSettings Settings { get; }

        int Progress { get; }

        int Value { get; }

        bool GetIsFinished();

        bool ReportProgress(int progress);
    }

    #endregion
}
