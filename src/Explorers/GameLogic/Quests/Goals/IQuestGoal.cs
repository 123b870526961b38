/*
 * Quest goal definition, found by Id as an IIdAsset, with an Int32 Value and its owning quest. It
 * creates a record for a QuestRecord and a controller over such a record.
 */
using System;
using elbeRo.Database;
using Explorers.GameLogic.Quests.Controller;
using Explorers.GameLogic.Quests.Records;

namespace Explorers.GameLogic.Quests.Goals
{
    #region Interface: IQuestGoal

    public interface IQuestGoal : IIdAsset
    {
        Int32 Value { get; }
        QuestSettings Quest { get; }

        IQuestGoalController CreateController(QuestRecord questRecord, IQuestGoalRecord record);

        IQuestGoalRecord CreateRecord(QuestRecord questRecord);

        Boolean GetIsValid();
    }

    #endregion
}
