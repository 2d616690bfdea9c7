/*
 * Edits a logic trigger: a controller from the active station, two signals of that controller and
 * a LogicOperator. Choosing a controller refills both signal lists with its Signals. Because of
 * that refill, the setter has to select the controller before the signals, so the signal lists
 * already hold that controller's signals. The Trigger getter writes the four choices into the
 * loaded trigger or into a new one.
 */
using System;
using System.Windows.Forms;
using ABB.Robotics.RobotStudio.Stations;

namespace EventManager
{
    /// <summary>
    /// Edits a logic trigger: two digital signals of one controller joined by And or Or.
    /// </summary>
    internal class ConnectionControl : EventTableControl, IEventTableTriggerControl
    {
        private EventTableTriggerLogic m_trigger;
        private ComboBox comboBoxController;
        private ComboBox comboBoxSignal1;
        private ComboBox comboBoxOperator;
        private ComboBox comboBoxSignal2;

        internal ConnectionControl()
        {
            InitializeComponent();
        }

        public EventTableTrigger Trigger
        {
            get
            {
                EventTableTriggerLogic trigger = Loaded(ref m_trigger, "Trigger Dead");
                trigger.Controller = InStation<Controller>(comboBoxController.SelectedItem, "Ctrl Dead");
                // The signal lists hold the controller's signal names, so each selection is a
                // string, or null when nothing is chosen.
                trigger.Signal1 = (string)comboBoxSignal1.SelectedItem;
                // Unboxes the enum value; the operator list starts at index 0, so it has a
                // selection from the start.
                trigger.Operator = (LogicOperator)comboBoxOperator.SelectedItem;
                trigger.Signal2 = (string)comboBoxSignal2.SelectedItem;
                return trigger;
            }
            set
            {
                m_trigger = value as EventTableTriggerLogic;
                if (m_trigger != null)
                {
                    // The controller comes first: its change event refills the signal lists, and
                    // only then can the signal names be found and selected.
                    comboBoxController.SelectedItem = m_trigger.Controller;
                    comboBoxSignal1.SelectedItem = m_trigger.Signal1;
                    comboBoxOperator.SelectedItem = m_trigger.Operator;
                    comboBoxSignal2.SelectedItem = m_trigger.Signal2;
                }
            }
        }

        public override bool AllowFinalizeButtonEnabled
        {
            get
            {
                // The operator is not checked, because it is selected from the start.
                return comboBoxController.SelectedItem != null && comboBoxSignal1.SelectedItem != null
                    && comboBoxSignal2.SelectedItem != null;
            }
        }

        public override string Title
        {
            get { return EventTableResource.TRIGGER_TYPE_LOGIC; }
        }

        /// <summary>
        /// This handler runs before CheckFinalize on the same change, so the finalize state already
        /// sees the refilled signal lists.
        /// </summary>
        private void comboBoxController_SelectedIndexChanged(object sender, EventArgs e)
        {
            var controller = comboBoxController.SelectedItem as Controller;
            // With no controller chosen, Signals is null and Fill leaves the list empty.
            Fill(comboBoxSignal1, controller?.Signals);
            Fill(comboBoxSignal2, controller?.Signals);
        }

        private void InitializeComponent()
        {
            this.comboBoxController = AddComboBox(EventTableResource.CONTROLLER, 0, Station.ActiveStation.Controllers, comboBoxController_SelectedIndexChanged);
            this.comboBoxSignal1 = AddComboBox(EventTableResource.SIGNAL_1, 1, null);
            this.comboBoxOperator = AddComboBox(EventTableResource.OPERATOR, 2, Enum.GetValues(typeof(LogicOperator)));
            this.comboBoxOperator.SelectedIndex = 0;
            this.comboBoxSignal2 = AddComboBox(EventTableResource.SIGNAL_2, 3, null);
            this.Name = "ConnectionControl";
        }
    }
}
