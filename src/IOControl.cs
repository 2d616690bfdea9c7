/*
 * A single control serves both an I/O trigger and a change-I/O action. m_isAction is set only by
 * the Action setter and decides which Title is shown, so Action must be assigned before Title is
 * read for an action. Both getters read the same three inputs: the controller, checked against the
 * station, the signal name, and the value taken as the index in the "0"/"1" list.
 */
using System;
using System.Windows.Forms;
using ABB.Robotics.RobotStudio.Stations;

namespace EventManager
{
    /// <summary>
    /// Edits an I/O signal trigger or a change-I/O action: a controller, one of its digital
    /// signals and the value 0 or 1.
    /// </summary>
    internal class IOControl : EventTableControl, IEventTableTriggerControl, IEventTableActionControl
    {
        private EventTableTriggerIO m_trigger;
        private EventTableActionIO m_action;
        /// <summary>
        /// Stays false unless Action has been set, even when the action set was of another type.
        /// </summary>
        private bool m_isAction;
        private ComboBox comboBoxController;
        private ComboBox comboBoxSignal;
        private ComboBox comboBoxValue;

        internal IOControl()
        {
            InitializeComponent();
        }

        public EventTableTrigger Trigger
        {
            get
            {
                EventTableTriggerIO trigger = Loaded(ref m_trigger, "Trigger Dead");
                trigger.Controller = InStation<Controller>(comboBoxController.SelectedItem, "Ctrl Dead");
                trigger.SignalName = (string)comboBoxSignal.SelectedItem;
                // The value list is "0" then "1", so index 0 gives 0 and index 1 gives 1.
                trigger.SignalValue = comboBoxValue.SelectedIndex;
                return trigger;
            }
            set
            {
                m_trigger = value as EventTableTriggerIO;
                if (m_trigger != null)
                {
                    ShowSignal(m_trigger.Controller, m_trigger.SignalName, m_trigger.SignalValue);
                }
            }
        }

        public EventTableAction Action
        {
            get
            {
                EventTableActionIO action = Loaded(ref m_action, "Action Dead");
                action.Controller = InStation<Controller>(comboBoxController.SelectedItem, "Ctrl Dead");
                action.Name = (string)comboBoxSignal.SelectedItem;
                action.Value = comboBoxValue.SelectedIndex;
                return action;
            }
            set
            {
                m_isAction = true;
                m_action = value as EventTableActionIO;
                if (m_action != null)
                {
                    // A Value that is not boxed as an int, such as null, is shown as 0.
                    ShowSignal(m_action.Controller, m_action.Name, m_action.Value as int? ?? 0);
                }
            }
        }

        public override bool AllowFinalizeButtonEnabled
        {
            // The value list starts at index 0, so it is not checked.
            get { return comboBoxController.SelectedItem != null && comboBoxSignal.SelectedItem != null; }
        }

        public override string Title
        {
            get { return m_isAction ? EventTableResource.ACTION_TYPE_CHANGE_IO : EventTableResource.TRIGGER_TYPE_IO; }
        }

        private void ShowSignal(Controller controller, string signal, int value)
        {
            // The controller is selected first; its change event refills the signal list, so the
            // signal name can then be found.
            comboBoxController.SelectedItem = controller;
            comboBoxSignal.SelectedItem = signal;
            // The value is used as an index into the two items, so only 0 and 1 select an item.
            comboBoxValue.SelectedIndex = value;
        }

        private void comboBoxController_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Runs before CheckFinalize; with no controller chosen, the signal list is left empty.
            Fill(comboBoxSignal, (comboBoxController.SelectedItem as Controller)?.Signals);
        }

        private void InitializeComponent()
        {
            this.comboBoxController = AddComboBox(EventTableResource.CONTROLLER, 0, Station.ActiveStation.Controllers, comboBoxController_SelectedIndexChanged);
            this.comboBoxSignal = AddComboBox(EventTableResource.SIGNAL, 1, null);
            this.comboBoxValue = AddComboBox(EventTableResource.VALUE, 2, new[] { "0", "1" });
            this.comboBoxValue.SelectedIndex = 0;
            this.Name = "IOControl";
        }
    }
}
