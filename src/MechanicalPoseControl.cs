/*
 * Edits a mechanism pose action. The mechanism list holds only the Mechanism objects among the
 * active station's graphic components. Choosing a mechanism refills the pose list with its Poses,
 * so the setter selects the mechanism before the pose name. The getter checks the mechanism
 * against the station and stores the chosen pose name.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ABB.Robotics.RobotStudio.Stations;

namespace EventManager
{
    /// <summary>
    /// Edits a mechanism pose action: a mechanism of the station and one of its poses.
    /// </summary>
    internal class MechanicalPoseControl : EventTableControl, IEventTableActionControl
    {
        private EventTableActionMechanicalPose m_action;
        private ComboBox comboBoxMechanism;
        private ComboBox comboBoxPose;

        internal MechanicalPoseControl()
        {
            InitializeComponent();
        }

        public EventTableAction Action
        {
            get
            {
                // Gives a new pose action in create mode, or refuses a loaded one that is no
                // longer valid.
                EventTableActionMechanicalPose action = Loaded(ref m_action, "Action Dead");
                action.Mechanism = InStation<Mechanism>(comboBoxMechanism.SelectedItem, "Mechanism Dead");
                // The pose list holds the mechanism's pose names, so the selection is a string, or
                // null when none is chosen.
                action.ToPoseName = (string)comboBoxPose.SelectedItem;
                return action;
            }
            set
            {
                m_action = value as EventTableActionMechanicalPose;
                if (m_action != null)
                {
                    // The mechanism comes first, so its poses are listed before ToPoseName is
                    // selected.
                    comboBoxMechanism.SelectedItem = m_action.Mechanism;
                    comboBoxPose.SelectedItem = m_action.ToPoseName;
                }
            }
        }

        public override bool AllowFinalizeButtonEnabled
        {
            get { return comboBoxMechanism.SelectedItem != null && comboBoxPose.SelectedItem != null; }
        }

        public override string Title
        {
            get { return EventTableResource.ACTION_TYPE_POSE; }
        }

        private void comboBoxMechanism_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Runs before CheckFinalize; with no mechanism chosen, the pose list is left empty.
            Fill(comboBoxPose, (comboBoxMechanism.SelectedItem as Mechanism)?.Poses);
        }

        private void InitializeComponent()
        {
            this.comboBoxMechanism = AddComboBox(EventTableResource.MECHANISM, 0,
                Station.ActiveStation.GraphicComponents.OfType<Mechanism>(), comboBoxMechanism_SelectedIndexChanged);
            this.comboBoxPose = AddComboBox(EventTableResource.POSE, 1, null);
            this.Name = "MechanicalPoseControl";
        }
    }
}
