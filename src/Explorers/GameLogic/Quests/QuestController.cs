/*
 * Runs one quest at runtime. It binds itself to a QuestRecord, builds a goal controller for each
 * goal setting that tests true, and passes each progress report to the goals that accept it. When
 * any goal takes a report, the attached views and the global EventSystem are told the quest
 * changed, and also that it succeeded if the record now counts as succeeded. Views are attached
 * through AddView, which points each view back at this controller. Dispose drops the goal
 * controllers and detaches the record and all views.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using elbeRo.Singleton;
using elbeRo.EventSystems;
using Explorers.GameLogic.Quests.Goals;
using Explorers.GameLogic.Quests.Events;
using Explorers.GameLogic.Quests.Records;
using Explorers.GameLogic.Quests.Controller;

namespace Explorers.GameLogic.Quests
{
	public class QuestController : IDisposable
	{
        private delegate void ViewDelegate(IQuestView view);

        private List<IQuestGoalController> goalControllers = new List<IQuestGoalController>();
        private List<IQuestView> views = new List<IQuestView>();

        public QuestRecord Record { get; private set; }
        public int NumView { get { return views.Count; } }

		public QuestController(QuestRecord questRecord)
		{
            Record = questRecord;
            // This back-reference lets the record reach its controller; Dispose sets it back to
            // null.
            Record.Controller = this;

            // setup goal controllers
            for(int cnt = 0; cnt < questRecord.Settings.Goals.Count; ++cnt)
            {
                AbstractQuestGoal goalSettings = questRecord.Settings.Goals[cnt];
                // Entries that test false are skipped, so goalControllers can hold fewer entries
                // than Settings.Goals.
                if(goalSettings)
                {
                    var goalController = goalSettings.CreateController(
                        questRecord,
                        questRecord.CreateOrLoadGoalRecord(goalSettings));

                    goalControllers.Add(goalController);
                }
            }
        }

		/// <summary>
		/// Lets code test a controller like a Unity object, as in if (controller); only a non-null
		/// reference gives true.
		/// </summary>
		public static implicit operator bool(QuestController controller)
		{
			return !ReferenceEquals(controller, null);
		}

		public static bool operator true(QuestController controller)
		{
			return !ReferenceEquals(controller, null);
		}

		public static bool operator false(QuestController controller)
		{
			return ReferenceEquals(controller, null);
		}

		public void Dispose()
		{
            // remove goal controllers 
            {
                int cnt = goalControllers.Count;
                while(--cnt >= 0)
                {
                    goalControllers.RemoveAt(cnt);
                }
            }

            // clear record
            if (Record)
                Record.Controller = null;

            // clear views
            for (int cnt = 0; cnt < NumView; ++cnt)
            {
                var viewController = views[cnt];
                viewController.Controller = null;
            }
            views.Clear();
        }

        public ReportProgressResult ReportProgress(QuestProgress progress)
        {
            ReportProgressResult result = ReportProgressResult.None;

            // check if quest is already done
            if(!Record.GetIsSucceeded())
            {
                // check event
                for(int cnt = 0; cnt < goalControllers.Count; ++cnt)
                {
                    var goalController = goalControllers[cnt];
                    // Every goal is checked, so one report can advance several goals, and their
                    // flags are OR-ed into result.
                    if(goalController.CheckProgressEvent(progress))
                    {
                        goalController.Record.ReportProgress(progress.Progress);
                        result |= ReportProgressResult.Reported;

                        // GoalFinished is set whenever a goal that took the report is finished
                        // afterwards, even if it had already finished before this report.
                        if(goalController.Record.GetIsFinished())
                        {
                            result |= ReportProgressResult.GoalFinished;
                        }
                    }
                }

                // check if quest has changed
                if(result != ReportProgressResult.None)
                {
                    // send event - quest changed
                    ForEachView(view => view.OnQuestChanged());
                    // The callback fills in the event's Quest field before it is sent.
                    EventSystem.Instance.SendEvent((QuestChangedEvent @event) => @event.Quest = this);

                    // check success
                    if(Record.GetIsSucceeded())
                    {
                        // send event - quest success
                        ForEachView(view => view.OnQuestSucceeded());
                        EventSystem.Instance.SendEvent((QuestSucceeded @event) => @event.Quest = this);
                    }
                }
            }

            return result;
        }

        public void StartQuest()
        {
            // send event - quest started
            EventSystem.Instance.SendEvent((QuestStarted @event) => @event.Quest = this);
        }

        public bool AddView(IQuestView view)
        {
            // A view that is already attached is rejected and false is returned. A new view is
            // given this controller and refreshed at once.
            if (!views.Contains(view))
            {
                views.Add(view);
                view.Controller = this;
                view.UpdateView();

                return true;
            }

            return false;
        }

        public bool RemoveView(IQuestView view)
        {
            bool result = views.Remove(view);
            // The view's Controller is cleared whether or not the view was in the list; the return
            // value shows whether it was.
            view.Controller = null;

            return result;
        }

        public IQuestView GetViewAt(int index)
        {
            // An index outside 0 to NumView - 1 throws ArgumentOutOfRangeException.
            return views[index];
        }

        private void ForEachView(ViewDelegate @delegate)
        {
            for (int cnt = 0; cnt < NumView; ++cnt)
                @delegate(views[cnt]);
        }
	}
}
