/*
 * UI side of a quest: bound to a QuestController, exposes its GameObject, and is called to
 * refresh, on change and on success.
 */
using Explorers.GameLogic.Quests.Goals;
using UnityEngine;

namespace Explorers.GameLogic.Quests
{
    public interface IQuestView
    {
        #region Interface Properties

        QuestController Controller { get; set; }

        GameObject GameObject { get; }

        #endregion

        #region Interface Methods

        void UpdateView();

        void OnQuestChanged();

        void OnQuestSucceeded();

        #endregion
    }
}
