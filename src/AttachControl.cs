/*
 * Edits an attach action whose parent and child are picked from the active station's graphic
 * components. The Action getter writes the current choices into the loaded action, or into a new
 * one in create mode, through Loaded and InStation. Both of those throw CommonException for an
 * object that is no longer in the station. The setter shows a loaded action's values in the
 * inputs. Each change of an input reports the finalize state to listeners.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ABB.Robotics.RobotStudio.Stations;

namespace EventManager
{
    /// <summary>
    /// Edits an attach action: the parent and either a chosen child or the object closest to the
    /// parent.
    /// </summary>
    internal class AttachControl : EventTableControl, IEventTableActionControl
    {
        private EventTableActionAttach m_action;
        private ComboBox comboBoxParent;
        private ComboBox comboBoxChild;
        private CheckBox checkBoxFindNearest;

        internal AttachControl()
        {
            InitializeComponent();
        }

        public EventTableAction Action
        {
            get
            {
                // Returns a new action in create mode; a loaded action that is no longer valid is
                // refused with "Action Dead".
                EventTableActionAttach action = Loaded(ref m_action, "Action Dead");
                action.AttachmentParent = InStation<GraphicComponent>(comboBoxParent.SelectedItem, "Attach Parent Dead");
                action.FindNearest = checkBoxFindNearest.Checked;
                // With FindNearest checked, AttachmentChild is not written and keeps whatever it
                // held.
                if (!action.FindNearest)
                {
                    action.AttachmentChild = InStation<GraphicComponent>(comboBoxChild.SelectedItem, "Attach Child Dead");
                }
                return action;
            }
            set
            {
                // An action of another type leaves m_action null, so the next read of Action
                // builds a new attach action.
                m_action = value as EventTableActionAttach;
                if (m_action != null)
                {
                    // Setting the selections raises their change events, so the finalize state is
                    // reported while the action loads.
                    comboBoxParent.SelectedItem = m_action.AttachmentParent;
                    comboBoxChild.SelectedItem = m_action.AttachmentChild;
                    checkBoxFindNearest.Checked = m_action.FindNearest;
                }
            }
        }

        public override bool AllowFinalizeButtonEnabled
        {
            // A parent is always needed, and a child only when FindNearest is off. For example, a
            // parent with no child and the box checked gives true; with the box unchecked it gives
            // false.
            get { return comboBoxParent.SelectedItem != null && (checkBoxFindNearest.Checked || comboBoxChild.SelectedItem != null); }
        }

        public override string Title
        {
            get { return EventTableResource.ACTION_TYPE_ATTACH; }
        }

        private void checkBoxFindNearest_CheckedChanged(object sender, EventArgs e)
        {
            // The closest object is found when the action runs, so no child is chosen.
            comboBoxChild.Enabled = !checkBoxFindNearest.Checked;
            // The check box changes what AllowFinalizeButtonEnabled returns, so the state is
            // reported again.
            CheckFinalize(sender, e);
        }

        private void InitializeComponent()
        {
            this.comboBoxParent = AddComboBox(EventTableResource.PARENT, 0, Station.ActiveStation.GraphicComponents);
            this.comboBoxChild = AddComboBox(EventTableResource.CHILD, 1, Station.ActiveStation.GraphicComponents);
            this.checkBoxFindNearest = new CheckBox { Text = EventTableResource.FIND_CLOSEST_OBJECT, Location = new Point(100, 57), AutoSize = true };
            this.checkBoxFindNearest.CheckedChanged += checkBoxFindNearest_CheckedChanged;
            this.Controls.Add(this.checkBoxFindNearest);
            this.Name = "AttachControl";
        }
    }
}
