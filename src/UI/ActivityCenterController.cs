using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// The event centre: on showing, fetches the events (Interface.GetEvents), makes a row for each (the
    /// ActivityController prefab), and hands the player's progress on to every row.
    /// </summary>
    public class ActivityCenterController : MonoBehaviour
    {
        public static ActivityCenterController instance;

        public ActivityData[] ActivityDatas;

        public string SelectedActivityId = string.Empty;

        public UIGrid grid;

        private List<ActivityController> rows = new List<ActivityController>();

        void Awake()
        {
            instance = this;
        }

        void OnEnable()
        {
            Interface.GetEvents(true);
        }

        /// <summary>
        /// Makes one row per event; the first is selected when none is.
        /// </summary>
        public void UpdateData()
        {
            foreach (ActivityController row in rows)
            {
                Destroy(row.gameObject);
            }
            rows.Clear();
            if (ActivityDatas == null)
            {
                return;
            }
            foreach (ActivityData data in ActivityDatas)
            {
                ActivityController row = NGUITools.AddChild(grid.gameObject, Resources.Load("ActivityController") as GameObject).GetComponent<ActivityController>();
                row.ActivityData = data;
                row.ActivityId = data.id;
                row.ReachConditionActivities = new bool[data.child.Length];
                rows.Add(row);
            }
            if (SelectedActivityId == string.Empty && ActivityDatas.Length > 0)
            {
                SelectedActivityId = ActivityDatas[0].id;
            }
            grid.repositionNow = true;
        }

        /// <summary>
        /// Counts progress of one kind toward every event's goals.
        /// </summary>
        public void ActivityRequiremntCountChange(ActivityRequirementType type, int count)
        {
            foreach (ActivityController row in rows)
            {
                row.VerifyActivityRequirement(((int)type).ToString(), count);
            }
        }
    }
}
