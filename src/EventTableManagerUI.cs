/*
 * Three flags decide the Apply button: m_triggerValid from the trigger editor, m_actionValid from
 * the action editor and m_dirty for edits not yet applied. Apply is enabled only when all three
 * are true. Selecting an event loads its trigger into the TriggerEditor and its actions into the
 * list. Selecting an action puts a matching control into the SingleActionEditor. Apply writes the
 * trigger first and then the action, and afterwards refreshes the selected row from the entry. A
 * new event from the dialog refills the whole list, which drops the current selection.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ABB.Robotics.RobotStudio.Stations;
using ABBInternal.GUISupport;

namespace EventManager
{
    /// <summary>
    /// The Event Manager window: lists the active station's event table, edits the selected entry
    /// in a TriggerEditor and its selected action in a SingleActionEditor, applies the edits and
    /// opens the dialog that makes a new event.
    /// </summary>
    internal class EventTableManagerUI : UserControl
    {
        private bool m_triggerValid;
        private bool m_actionValid;
        private bool m_dirty;
        private ListView listViewEvents;
        private TriggerEditor triggerEditor;
        private Label labelActions;
        private ListBox listBoxActions;
        private Label labelActionTitle;
        private SingleActionEditor singleActionEditor;
        private Button buttonApply;
        private Button buttonNewEvent;
        private Label labelError;

        internal EventTableManagerUI()
        {
            InitializeComponent();
            FillList();
        }

        /// <summary>
        /// Activation, trigger type, action type, action, parameters and comment of the entry;
        /// several actions are joined with "; ".
        /// </summary>
        private static string[] GetRow(EventTableEntry entry)
        {
            // Applies one text function to each action and joins the results. For example, an
            // attach action and a show action give "Attach; Show" in that column.
            Func<Func<EventTableAction, string>, string> actions = text => string.Join("; ", entry.Actions.Select(text));
            return new[]
            {
                EventTableManager.activationTypes[EventTableManager.GetActivationTypeIndexFromActivation(entry.EventActivationMode)],
                EventTableManager.GetTriggerTypeName(entry.EventTableTrigger),
                actions(EventTableManager.GetActionTypeFromAction),
                actions(EventTableManager.GetActionNameFromAction),
                actions(EventTableManager.GetActionParameterString),
                entry.Comment
            };
        }

        private void FillList()
        {
            listViewEvents.Items.Clear();
            foreach (EventTableEntry entry in Station.ActiveStation.EventTable)
            {
                listViewEvents.Items.Add(new ListViewItem(GetRow(entry)) { Tag = entry });
            }
            // Nothing is selected now, so the editors are emptied.
            listViewEvents_SelectedIndexChanged(this, EventArgs.Empty);
        }

        private void UpdateApplyButton()
        {
            buttonApply.Enabled = m_triggerValid && m_actionValid && m_dirty;
        }

        private void listViewEvents_SelectedIndexChanged(object sender, EventArgs e)
        {
            // MultiSelect is off, so at most one item is selected; none clears both editors.
            var entry = listViewEvents.SelectedItems.Count > 0 ? (EventTableEntry)listViewEvents.SelectedItems[0].Tag : null;
            // An entry whose trigger has no editor reports nothing, so it counts as valid.
            m_triggerValid = true;
            // Cleared before the trigger editor loads, because triggerEditor_ApplyButtonEnable
            // only ORs IsDirty into this flag.
            m_dirty = false;
            labelError.Text = string.Empty;
            triggerEditor.Entry = entry;
            listBoxActions.Items.Clear();
            if (entry != null)
            {
                listBoxActions.Items.AddRange(entry.Actions.ToArray());
            }
            if (listBoxActions.Items.Count > 0)
            {
                // Selecting the first action raises listBoxActions_SelectedIndexChanged, which
                // loads the action editor.
                listBoxActions.SelectedIndex = 0;
            }
            else
            {
                // An empty list raises no selection change, so the handler is called directly to
                // clear the action editor.
                listBoxActions_SelectedIndexChanged(sender, e);
            }
        }

        private void listBoxActions_SelectedIndexChanged(object sender, EventArgs e)
        {
            var action = listBoxActions.SelectedItem as EventTableAction;
            // With no action control nothing reports, so the action side counts as valid.
            m_actionValid = true;
            // The control is set before the action, so the action loads into a control of the
            // matching type.
            singleActionEditor.Control = action != null ? EventTableManager.GetActionControlFromChosenAction(action) : null;
            singleActionEditor.Action = action;
            labelActionTitle.Text = singleActionEditor.ActionControlTitle;
            UpdateApplyButton();
        }

        private void listBoxActions_Format(object sender, ListControlConvertEventArgs e)
        {
            e.Value = EventTableManager.GetActionNameFromAction((EventTableAction)e.ListItem);
        }

        private void triggerEditor_ApplyButtonEnable(object sender, EventTableFinalizeButtonEventArgs e)
        {
            m_triggerValid = e.IsValid;
            // Using OR keeps the flag set until Apply succeeds or another event is selected.
            m_dirty |= e.IsDirty;
            UpdateApplyButton();
        }

        private void singleActionEditor_ValidFromStart(object sender, EventTableFinalizeButtonEventArgs e)
        {
            // The first report of a freshly loaded action sets validity only; it is not an edit.
            m_actionValid = e.IsValid;
            UpdateApplyButton();
        }

        private void singleActionEditor_Valid(object sender, EventTableFinalizeButtonEventArgs e)
        {
            // Every report of the action control follows an edit.
            m_actionValid = e.IsValid;
            m_dirty = true;
            UpdateApplyButton();
        }

        private void buttonApply_Click(object sender, EventArgs e)
        {
            labelError.Text = string.Empty;
            try
            {
                // The trigger is applied first; if it throws, the action is not applied and
                // m_dirty stays true.
                triggerEditor.OnApplyButtonClicked();
                singleActionEditor.OnApply();
                m_dirty = false;
            }
            catch (CommonException ex)
            {
                labelError.Text = EventTableManager.GetErrorMessageFromExceptionMessage(ex);
            }
            // The row is refreshed even after an exception, so any part that was already applied
            // shows.
            ListViewItem item = listViewEvents.SelectedItems[0];
            string[] row = GetRow((EventTableEntry)item.Tag);
            for (int i = 0; i < row.Length; i++)
            {
                item.SubItems[i].Text = row[i];
            }
            UpdateApplyButton();
        }

        private void buttonNewEvent_Click(object sender, EventArgs e)
        {
            using (var dialog = new NewEventDialog())
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // The list is refilled only when the dialog returns OK.
                    FillList();
                }
            }
        }

        private void InitializeComponent()
        {
            this.listViewEvents = new ListView();
            this.triggerEditor = new TriggerEditor();
            this.labelActions = new Label();
            this.listBoxActions = new ListBox();
            this.labelActionTitle = new Label();
            this.singleActionEditor = new SingleActionEditor();
            this.buttonApply = new Button();
            this.buttonNewEvent = new Button();
            this.labelError = new Label();
            this.SuspendLayout();
            // 
            // listViewEvents
            // 
            this.listViewEvents.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.listViewEvents.Columns.Add(EventTableResource.ACTIVATION, 80);
            this.listViewEvents.Columns.Add(EventTableResource.TRIGGER_TYPE, 90);
            this.listViewEvents.Columns.Add(EventTableResource.ACTION_TYPE, 150);
            this.listViewEvents.Columns.Add(EventTableResource.ACTION, 150);
            this.listViewEvents.Columns.Add(EventTableResource.PARAMETERS, 230);
            this.listViewEvents.Columns.Add(EventTableResource.COMMENT, 170);
            this.listViewEvents.FullRowSelect = true;
            this.listViewEvents.HideSelection = false;
            this.listViewEvents.Location = new Point(3, 3);
            this.listViewEvents.MultiSelect = false;
            this.listViewEvents.Size = new Size(884, 200);
            this.listViewEvents.View = View.Details;
            this.listViewEvents.SelectedIndexChanged += new EventHandler(this.listViewEvents_SelectedIndexChanged);
            // 
            // triggerEditor
            // 
            this.triggerEditor.Enabled = false;
            this.triggerEditor.Location = new Point(3, 210);
            this.triggerEditor.ApplyButtonEnable += new EventHandler<EventTableFinalizeButtonEventArgs>(this.triggerEditor_ApplyButtonEnable);
            // 
            // labelActions
            // 
            this.labelActions.Location = new Point(310, 213);
            this.labelActions.Size = new Size(200, 15);
            this.labelActions.Text = EventTableResource.ACTIONS;
            // 
            // listBoxActions
            // 
            this.listBoxActions.FormattingEnabled = true;
            this.listBoxActions.Location = new Point(310, 234);
            this.listBoxActions.Size = new Size(200, 108);
            this.listBoxActions.Format += new ListControlConvertEventHandler(this.listBoxActions_Format);
            this.listBoxActions.SelectedIndexChanged += new EventHandler(this.listBoxActions_SelectedIndexChanged);
            // 
            // labelActionTitle
            // 
            this.labelActionTitle.Font = new Font(this.Font, FontStyle.Bold);
            this.labelActionTitle.Location = new Point(520, 213);
            this.labelActionTitle.Size = new Size(300, 15);
            // 
            // singleActionEditor
            // 
            this.singleActionEditor.Location = new Point(520, 231);
            this.singleActionEditor.Valid += new EventHandler<EventTableFinalizeButtonEventArgs>(this.singleActionEditor_Valid);
            this.singleActionEditor.ValidFromStart += new EventHandler<EventTableFinalizeButtonEventArgs>(this.singleActionEditor_ValidFromStart);
            // 
            // buttonApply
            // 
            this.buttonApply.Enabled = false;
            this.buttonApply.Location = new Point(310, 390);
            this.buttonApply.Size = new Size(90, 25);
            this.buttonApply.Text = EventTableResource.APPLY;
            this.buttonApply.Click += new EventHandler(this.buttonApply_Click);
            // 
            // buttonNewEvent
            // 
            this.buttonNewEvent.Location = new Point(410, 390);
            this.buttonNewEvent.Size = new Size(100, 25);
            this.buttonNewEvent.Text = EventTableResource.NEW_EVENT;
            this.buttonNewEvent.Click += new EventHandler(this.buttonNewEvent_Click);
            // 
            // labelError
            // 
            this.labelError.ForeColor = Color.Red;
            this.labelError.Location = new Point(310, 422);
            this.labelError.Size = new Size(570, 30);
            // 
            // EventTableManagerUI
            // 
            this.Controls.Add(this.listViewEvents);
            this.Controls.Add(this.triggerEditor);
            this.Controls.Add(this.labelActions);
            this.Controls.Add(this.listBoxActions);
            this.Controls.Add(this.labelActionTitle);
            this.Controls.Add(this.singleActionEditor);
            this.Controls.Add(this.buttonApply);
            this.Controls.Add(this.buttonNewEvent);
            this.Controls.Add(this.labelError);
            this.Name = "EventTableManagerUI";
            this.Size = new Size(890, 460);
            this.ResumeLayout(false);
        }
    }
}
