/*
 * Edits an EventTableActionMonitor with one On/Off radio pair on row 0, On checked by default. The
 * action has no other field to fill, so the editor always allows Finish.
 */
using System.Windows.Forms;
using ABB.Robotics.RobotStudio.Stations;

namespace EventManager
{
    /// <summary>
    /// Edits a simulation monitor action through an On/Off radio pair.
    /// </summary>
    internal class SimMonitorActionControl : EventTableControl, IEventTableActionControl
    {
        private EventTableActionMonitor m_action;
        private RadioButton radioButtonOn;
        private RadioButton radioButtonOff;

        internal SimMonitorActionControl()
        {
            InitializeComponent();
        }

        public EventTableAction Action
        {
            get
            {
                EventTableActionMonitor action = Loaded(ref m_action, "Action Dead");
                // Off is the complement of On; radioButtonOff itself is never read.
                action.MonitorEnabled = radioButtonOn.Checked;
                return action;
            }
            set
            {
                m_action = value as EventTableActionMonitor;
                if (m_action != null)
                {
                    radioButtonOn.Checked = m_action.MonitorEnabled;
                    // Off is set as well, since unchecking On alone would leave neither button
                    // checked.
                    radioButtonOff.Checked = !m_action.MonitorEnabled;
                }
            }
        }

        public override bool AllowFinalizeButtonEnabled
        {
            get { return true; }
        }

        public override string Title
        {
            get { return EventTableResource.ACTION_TYPE_TCP_TRACE; }
        }

        private void InitializeComponent()
        {
            this.radioButtonOn = AddRadioButton(EventTableResource.ON, 0, 3);
            this.radioButtonOn.Checked = true;
            this.radioButtonOff = AddRadioButton(EventTableResource.OFF, 0, 100);
            this.Name = "SimMonitorActionControl";
        }
    }
}
