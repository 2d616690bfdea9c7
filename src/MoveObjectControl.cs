/*
 * Edits an EventTableActionMove through rows built by the EventTableControl base: an object combo
 * box on row 0 and X, Y, Z length boxes on rows 1 to 3. Setting Action loads a move action into
 * the rows. Reading Action writes the rows back into that action and returns it. An owner such as
 * NewEventDialog therefore sets Action, even to null, before it reads it.
 */
using System.Windows.Forms;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;

namespace EventManager
{
    /// <summary>
    /// Edits a move action: the object and the X, Y, Z position it moves to.
    /// </summary>
    internal class MoveObjectControl : EventTableControl, IEventTableActionControl
    {
        private EventTableActionMove m_action;
        private ComboBox comboBoxObject;
        private NumericTextBox numericTextBoxX;
        private NumericTextBox numericTextBoxY;
        private NumericTextBox numericTextBoxZ;

        internal MoveObjectControl()
        {
            InitializeComponent();
        }

        public EventTableAction Action
        {
            get
            {
                // m_action is passed by ref, so Loaded may replace it, as when the setter was
                // given null; every field is then overwritten from the controls.
                EventTableActionMove action = Loaded(ref m_action, "Action Dead");
                action.Object = InStation<GraphicComponent>(comboBoxObject.SelectedItem, "Graphic Component Dead");
                action.X = numericTextBoxX.Value;
                action.Y = numericTextBoxY.Value;
                action.Z = numericTextBoxZ.Value;
                return action;
            }
            set
            {
                // A null or non-move action leaves m_action null and the controls at their current
                // values.
                m_action = value as EventTableActionMove;
                if (m_action != null)
                {
                    comboBoxObject.SelectedItem = m_action.Object;
                    numericTextBoxX.Value = m_action.X;
                    numericTextBoxY.Value = m_action.Y;
                    numericTextBoxZ.Value = m_action.Z;
                }
            }
        }

        public override bool AllowFinalizeButtonEnabled
        {
            // Only the object is required; any coordinate, zero included, is accepted.
            get { return comboBoxObject.SelectedItem != null; }
        }

        public override string Title
        {
            get { return EventTableResource.ACTION_TYPE_MOVE; }
        }

        private NumericTextBox AddCoordinate(string text, int row)
        {
            // Each coordinate box re-runs the base CheckFinalize when its value changes.
            NumericTextBox numericTextBox = AddRow(text, row, new NumericTextBox { Quantity = BuiltinQuantity.Length, ShowLabel = true });
            numericTextBox.ValueChanged += CheckFinalize;
            return numericTextBox;
        }

        /// <summary>
        /// Needs an active station: with Station.ActiveStation null, reading GraphicComponents
        /// throws.
        /// </summary>
        private void InitializeComponent()
        {
            this.comboBoxObject = AddComboBox(EventTableResource.OBJECT, 0, Station.ActiveStation.GraphicComponents);
            this.numericTextBoxX = AddCoordinate("X", 1);
            this.numericTextBoxY = AddCoordinate("Y", 2);
            this.numericTextBoxZ = AddCoordinate("Z", 3);
            this.Name = "MoveObjectControl";
        }
    }
}
