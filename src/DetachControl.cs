/*
 * Edits a detach action. The child list starts with the ANY_OBJECT text, followed by the station's
 * graphic components. The getter turns index 0 into a null child and checks any other choice
 * against the station. The setter turns a null child back into ANY_OBJECT, so "any object"
 * survives loading and saving.
 */
using System.Linq;
using System.Windows.Forms;
using ABB.Robotics.RobotStudio.Stations;

namespace EventManager
{
    /// <summary>
    /// Edits a detach action: the parent and the child to detach from it, or any object.
    /// </summary>
    internal class DetachControl : EventTableControl, IEventTableActionControl
    {
        private EventTableActionDetach m_action;
        private ComboBox comboBoxParent;
        private ComboBox comboBoxChild;

        internal DetachControl()
        {
            InitializeComponent();
        }

        public EventTableAction Action
        {
            get
            {
                // Gives a new detach action in create mode, or refuses a loaded one that is no
                // longer valid.
                EventTableActionDetach action = Loaded(ref m_action, "Action Dead");
                action.AttachmentParent = InStation<GraphicComponent>(comboBoxParent.SelectedItem, "Detach Parent Dead");
                // The first item, ANY_OBJECT, stands for no particular child.
                action.AttachmentChild = comboBoxChild.SelectedIndex > 0
                    ? InStation<GraphicComponent>(comboBoxChild.SelectedItem, "Detach Child Dead") : null;
                return action;
            }
            set
            {
                m_action = value as EventTableActionDetach;
                if (m_action != null)
                {
                    comboBoxParent.SelectedItem = m_action.AttachmentParent;
                    // The cast to object lets ?? combine a GraphicComponent with the string item.
                    comboBoxChild.SelectedItem = (object)m_action.AttachmentChild ?? EventTableResource.ANY_OBJECT;
                }
            }
        }

        public override bool AllowFinalizeButtonEnabled
        {
            // The child list starts at index 0, so it always has a selection and is not checked.
            get { return comboBoxParent.SelectedItem != null; }
        }

        public override string Title
        {
            get { return EventTableResource.ACTION_TYPE_DETACH; }
        }

        private void InitializeComponent()
        {
            this.comboBoxParent = AddComboBox(EventTableResource.PARENT, 0, Station.ActiveStation.GraphicComponents);
            this.comboBoxChild = AddComboBox(EventTableResource.CHILD, 1,
                new object[] { EventTableResource.ANY_OBJECT }.Concat(Station.ActiveStation.GraphicComponents));
            this.comboBoxChild.SelectedIndex = 0;
            this.Name = "DetachControl";
        }
    }
}
