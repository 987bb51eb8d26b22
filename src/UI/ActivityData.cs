namespace UI
{
    /// <summary>
    /// An event from the server (Events / GetEvents): its id, dates (seconds), text and goals.
    /// </summary>
    public class ActivityData
    {
        public string id;
        public long start_time;
        public long finish_time;
        public string contents;
        public ActivityChild[] child;
    }

    /// <summary>
    /// One goal of an event: the requirement id (ActivityRequirementType as a number), the count it needs,
    /// and its award as "id/n,id/n".
    /// </summary>
    public class ActivityChild
    {
        public string type;
        public string counts;
        public string award;
    }

    /// <summary>
    /// An award of a goal as shown: its icon and "Xn".
    /// </summary>
    public class ArrangedAward
    {
        public string Icon;
        public string Label;
    }

    /// <summary>
    /// The parts of an event's row button: its background, its selected background and its new badge.
    /// </summary>
    [System.Serializable]
    public class ButtonShowMessage
    {
        public UnityEngine.GameObject BG;
        public UnityEngine.GameObject SelectedBG;
        public UnityEngine.GameObject New;
    }
}
