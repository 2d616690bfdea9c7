/*
 * Builds one new event table entry. Choosing a type in either combo box puts the editor control
 * given for that type into the matching panel, sets it to create mode by assigning null, and
 * subscribes it to CheckFinalize. CheckFinalize enables Finish once the trigger editor and any
 * action editor allow it. Finish reads the activation mode, the trigger and at most one action
 * into an EventTableEntry, adds it to the active station's event table and closes with OK. A
 * CommonException instead leaves the dialog open with its message shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ABB.Robotics.RobotStudio.Stations;
using ABBInternal.GUISupport;

namespace EventManager
{
    /// <summary>
    /// Makes a new event table entry from an activation mode, a trigger control and an optional
    /// action control, each chosen by type and shown in create mode.
    /// </summary>
    internal class NewEventDialog : Form
    {
        private IEventTableTriggerControl m_triggerControl;
        private IEventTableActionControl m_actionControl;
        private EventActivationControl eventActivationControl;
        private Label labelTriggerType;
        private ComboBox comboBoxTriggerType;
        private Panel panelTrigger;
        private Label labelActionType;
        private ComboBox comboBoxActionType;
        private Panel panelAction;
        private Label labelError;
        private Button buttonFinish;

        internal NewEventDialog()
        {
            InitializeComponent();
            // Trigger first: selecting index 0 runs its handler, and CheckFinalize, which both
            // handlers reach, dereferences m_triggerControl without a null check.
            comboBoxTriggerType.SelectedIndex = 0;
            comboBoxActionType.SelectedIndex = 0;
        }

        private void comboBoxTriggerType_SelectedIndexChanged(object sender, EventArgs e)
        {
            UserControl control = EventTableManager.GetTriggerControlFromChosenTriggerString((string)comboBoxTriggerType.SelectedItem);
            m_triggerControl = (IEventTableTriggerControl)control;
            // Null puts the editor in create mode with its own defaults.
            m_triggerControl.Trigger = null;
            // Lets the editor re-check the Finish button when its own inputs change.
            m_triggerControl.SetFinalizeButtonEnabled += CheckFinalize;
            ShowControl(panelTrigger, control);
        }

        private void comboBoxActionType_SelectedIndexChanged(object sender, EventArgs e)
        {
            UserControl control = EventTableManager.GetActionControlFromChosenActionString((string)comboBoxActionType.SelectedItem);
            // ACTION_TYPE_NOTHING gives no control and so no action.
            m_actionControl = control as IEventTableActionControl;
            if (m_actionControl != null)
            {
                m_actionControl.Action = null;
                m_actionControl.SetFinalizeButtonEnabled += CheckFinalize;
            }
            ShowControl(panelAction, control);
        }

        private void ShowControl(Panel panel, UserControl control)
        {
            // Old editors are disposed, not only removed, before the panel takes the new one; a
            // null control, as for no action, leaves the panel empty.
            foreach (Control old in panel.Controls)
            {
                old.Dispose();
            }
            panel.Controls.Clear();
            if (control != null)
            {
                control.Dock = DockStyle.Fill;
                panel.Controls.Add(control);
            }
            // Re-evaluates Finish for the editor just shown.
            CheckFinalize(this, EventArgs.Empty);
        }

        private void CheckFinalize(object sender, EventArgs e)
        {
            // Example: with no action chosen, m_actionControl is null and only the trigger editor
            // decides.
            buttonFinish.Enabled = m_triggerControl.AllowFinalizeButtonEnabled
                && (m_actionControl == null || m_actionControl.AllowFinalizeButtonEnabled);
        }

        private void buttonFinish_Click(object sender, EventArgs e)
        {
            try
            {
                // Reading Trigger or Action may throw CommonException; the entry is added to the
                // station only after both reads succeed.
                var entry = new EventTableEntry
                {
                    EventActivationMode = eventActivationControl.EventActivationMode,
                    EventTableTrigger = m_triggerControl.Trigger
                };
                if (m_actionControl != null)
                {
                    entry.Actions.Add(m_actionControl.Action);
                }
                Station.ActiveStation.EventTable.Add(entry);
                // Setting DialogResult closes the modal dialog with OK.
                DialogResult = DialogResult.OK;
            }
            catch (CommonException ex)
            {
                // No DialogResult is set here, so the dialog stays open and shows the error.
                labelError.Text = EventTableManager.GetErrorMessageFromExceptionMessage(ex);
            }
        }

        /// <summary>
        /// The combo boxes are filled before their SelectedIndexChanged handlers are attached; the
        /// constructor then makes the first selection.
        /// </summary>
        private void InitializeComponent()
        {
            this.eventActivationControl = new EventActivationControl();
            this.labelTriggerType = new Label();
            this.comboBoxTriggerType = new ComboBox();
            this.panelTrigger = new Panel();
            this.labelActionType = new Label();
            this.comboBoxActionType = new ComboBox();
            this.panelAction = new Panel();
            this.labelError = new Label();
            this.buttonFinish = new Button();
            this.SuspendLayout();
            // 
            // eventActivationControl
            // 
            this.eventActivationControl.Location = new Point(3, 3);
            // 
            // labelTriggerType, comboBoxTriggerType, panelTrigger
            // 
            this.labelTriggerType.Location = new Point(3, 36);
            this.labelTriggerType.Size = new Size(95, 15);
            this.labelTriggerType.Text = EventTableResource.TRIGGER_TYPE;
            this.comboBoxTriggerType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxTriggerType.Items.AddRange(EventTableManager.triggerTypes);
            this.comboBoxTriggerType.Location = new Point(100, 33);
            this.comboBoxTriggerType.Size = new Size(180, 21);
            this.comboBoxTriggerType.SelectedIndexChanged += new EventHandler(this.comboBoxTriggerType_SelectedIndexChanged);
            this.panelTrigger.Location = new Point(0, 60);
            this.panelTrigger.Size = new Size(300, 115);
            // 
            // labelActionType, comboBoxActionType, panelAction
            // 
            this.labelActionType.Location = new Point(3, 184);
            this.labelActionType.Size = new Size(95, 15);
            this.labelActionType.Text = EventTableResource.ACTION_TYPE;
            this.comboBoxActionType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxActionType.Items.AddRange(EventTableManager.actionTypes);
            this.comboBoxActionType.Location = new Point(100, 181);
            this.comboBoxActionType.Size = new Size(180, 21);
            this.comboBoxActionType.SelectedIndexChanged += new EventHandler(this.comboBoxActionType_SelectedIndexChanged);
            this.panelAction.Location = new Point(0, 208);
            this.panelAction.Size = new Size(300, 115);
            // 
            // labelError
            // 
            this.labelError.ForeColor = Color.Red;
            this.labelError.Location = new Point(3, 326);
            this.labelError.Size = new Size(290, 30);
            // 
            // buttonFinish
            // 
            this.buttonFinish.Location = new Point(200, 360);
            this.buttonFinish.Size = new Size(90, 25);
            this.buttonFinish.Text = EventTableResource.FINISH;
            this.buttonFinish.Click += new EventHandler(this.buttonFinish_Click);
            // 
            // NewEventDialog
            // 
            this.ClientSize = new Size(300, 390);
            this.Controls.Add(this.eventActivationControl);
            this.Controls.Add(this.labelTriggerType);
            this.Controls.Add(this.comboBoxTriggerType);
            this.Controls.Add(this.panelTrigger);
            this.Controls.Add(this.labelActionType);
            this.Controls.Add(this.comboBoxActionType);
            this.Controls.Add(this.panelAction);
            this.Controls.Add(this.labelError);
            this.Controls.Add(this.buttonFinish);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewEventDialog";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = EventTableResource.NEW_EVENT;
            this.ResumeLayout(false);
        }
    }
}
