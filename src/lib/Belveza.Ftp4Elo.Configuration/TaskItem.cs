using System;
using System.ComponentModel;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// Days a task trigger runs on; any combination.
    /// </summary>
    [Flags]
    public enum RunInterval
    {
        Monday = 1,
        Tuesday = 2,
        Wednesday = 4,
        Thursday = 8,
        Friday = 16,
        Saturday = 32,
        Sunday = 64
    }

    /// <summary>
    /// Unit of a trigger's RepeatInterval.
    /// </summary>
    public enum RepeatUnit
    {
        Seconds,
        Minutes,
        Hours
    }

    /// <summary>
    /// A scheduled task of the service, started by its triggers.
    /// </summary>
    [Serializable]
    public class TaskItem : CloningBase<TaskItem>
    {
        private BindingList<TaskItemTrigger> m_triggers = new BindingList<TaskItemTrigger>();

        public TaskItem()
        {
            Enabled = true;
        }

        public bool Enabled { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public BindingList<TaskItemTrigger> Triggers
        {
            get { return m_triggers; }
            set { m_triggers = value ?? new BindingList<TaskItemTrigger>(); }
        }
    }

    /// <summary>
    /// When a task runs: on the RunInterval days, from StartTime (or midnight) and, when
    /// RepeatInterval is above zero, again every RepeatInterval RepeatUnit until EndTime (or the
    /// end of the day). Times are seconds after midnight.
    /// </summary>
    [Serializable]
    public class TaskItemTrigger : CloningBase<TaskItemTrigger>
    {
        public TaskItemTrigger()
        {
            RunInterval = RunInterval.Monday | RunInterval.Tuesday | RunInterval.Wednesday | RunInterval.Thursday
                | RunInterval.Friday | RunInterval.Saturday | RunInterval.Sunday;
            RepeatUnit = RepeatUnit.Minutes;
        }

        public int? StartTime { get; set; }

        public int? EndTime { get; set; }

        public RunInterval RunInterval { get; set; }

        public int RepeatInterval { get; set; }

        public RepeatUnit RepeatUnit { get; set; }
    }
}
