/*
 * Edits one event table entry, covering its activation mode, its comment and its trigger, under a
 * centered painted title. Setting Entry drops the previous trigger control and loads the mode and
 * comment. It then picks a trigger control by the trigger's runtime type (IO, logic, collision, or
 * a custom trigger typed "Timer") and fills it from the entry. Edits in the trigger control, the
 * mode control or the comment box raise ApplyButtonEnable marked dirty. OnApplyButtonClicked
 * checks that the entry still belongs to the active project, then writes mode, comment and trigger
 * back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;
using ABBInternal.GUISupport;
using ABB.Robotics.RobotStudio.Environment;
using System.Drawing.Drawing2D;


namespace EventManager
{
	internal class TriggerEditor : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Painted by OnPaint; reset to the plain text when no entry is set and extended with the
        /// trigger control's Title otherwise.
        /// </summary>
        private string m_titleText = EventTableResource.TRIGGER;
        private IEventTableTriggerControl m_triggerControl;
        private EventTableEntry m_entry;
        /// <summary>
        /// Single line, centered both ways, for the title drawn in OnPaint.
        /// </summary>
        private System.Drawing.StringFormat m_titleTextStringFormat;
        private System.ComponentModel.IContainer components;
        private EventActivationControl eventActivationControl;
        private System.Windows.Forms.TextBox textBoxComments;
        private System.Windows.Forms.Label labelComments;
        private System.Windows.Forms.Panel panelTrigger;
		internal TriggerEditor()
        {
            // Custom double-buffered painting; ResizeRedraw repaints the centered title whenever
            // the size changes.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint,true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            InitializeComponent();
            m_titleTextStringFormat = new System.Drawing.StringFormat(StringFormatFlags.NoWrap);
            m_titleTextStringFormat.LineAlignment = StringAlignment.Center;
            m_titleTextStringFormat.Alignment = StringAlignment.Center;
        }

        internal EventTableEntry Entry
        {
            set
            {
                // The old trigger control is removed, unhooked and disposed before the new entry is
                // loaded.
                panelTrigger.Controls.Clear();
                if (m_triggerControl != null)
                {
                    // Remove the event handler from the old control
                    m_triggerControl.SetFinalizeButtonEnabled -= new EventHandler<EventTableFinalizeButtonEventArgs>(m_triggerControl_SetFinalizeButtonEnabled);
                    ((Control)m_triggerControl).Dispose();
                    m_triggerControl = null;
                }

                m_entry = value;
                // A null entry disables the whole editor, so none of its inputs can be edited.
                this.Enabled = m_entry != null;
                // Runs while m_triggerControl is null, so the TextChanged handler raises nothing
                // here.
                textBoxComments.Clear();
                if (m_entry == null)
                {
                    m_titleText = EventTableResource.TRIGGER;
                    this.Invalidate(false);
                    return;
                }

                // Set event activation mode
                eventActivationControl.EventActivationMode = m_entry.EventActivationMode;

                // Loaded before a trigger control is hooked, so this and the mode change above do
                // not mark the entry dirty.
                textBoxComments.Text = m_entry.Comment;
                UserControl trigger = null;
                if (m_entry.EventTableTrigger is EventTableTriggerIO)
                {
                    trigger = new IOControl();
                }
                else if (m_entry.EventTableTrigger is EventTableTriggerLogic)
                {
                    trigger = new ConnectionControl();
                }
                else if (m_entry.EventTableTrigger is EventTableTriggerCollision)
                {
                    trigger = new CollisionTrigControl();
                }
                else if (m_entry.EventTableTrigger is EventTableTriggerCustom)
                {
                    // Only "Timer" has a control; other custom types leave trigger null.
                    switch ((m_entry.EventTableTrigger as EventTableTriggerCustom).TriggerType)
                    {
                        case "Timer":
                            trigger = new TimerControl();
                            break;
                    }
                }
                // An unknown trigger type leaves the panel empty and returns before
                // ApplyButtonEnable is raised or the title is set.
                if (trigger == null)
                {
                    return;
                }
                panelTrigger.Controls.Add(trigger);
                trigger.Dock = DockStyle.Fill;
                // Each control created above must implement IEventTableTriggerControl, since the
                // result is used without a null check.
                m_triggerControl = trigger as IEventTableTriggerControl;
                m_triggerControl.Trigger = m_entry.EventTableTrigger;
                // Raised directly rather than through the handler, so IsDirty is not forced to
                // true for the initial state.
                ApplyButtonEnable(this, new EventTableFinalizeButtonEventArgs(m_triggerControl.AllowFinalizeButtonEnabled));
                // Set the event handler for the new control
                m_triggerControl.SetFinalizeButtonEnabled += new EventHandler<EventTableFinalizeButtonEventArgs>(m_triggerControl_SetFinalizeButtonEnabled);
                // For a TimerControl the format receives TRIGGER_TYPE_TIME as its argument.
                m_titleText = string.Format(EventTableResource.TRIGGER_EXT, m_triggerControl.Title);
                this.Invalidate(false);
            }
        }

        void m_triggerControl_SetFinalizeButtonEnabled(object sender, EventTableFinalizeButtonEventArgs e)
        {
            // Every change from the trigger control is marked dirty before being passed on.
            e.IsDirty = true;
            ApplyButtonEnable(this, e);
        }
        internal event EventHandler<EventTableFinalizeButtonEventArgs> ApplyButtonEnable;

        internal void OnApplyButtonClicked()
        {
            // Throws before writing anything, so an entry from a project that is no longer active
            // stays untouched.
            if (m_entry.ContainingProject != ABB.Robotics.RobotStudio.Project.ActiveProject)
            {
                throw new ABBInternal.GUISupport.CommonException("Entry Dead");
            }
            m_entry.EventActivationMode = eventActivationControl.EventActivationMode;
            m_entry.Comment = textBoxComments.Text;
            if (m_triggerControl != null)
            {
                EventTableTrigger trigger = m_triggerControl.Trigger;

                // The control may hand back the object it was given, edited in place, as
                // TimerControl does; the entry is reassigned only for a different instance.
                if (m_entry.EventTableTrigger != trigger)
                {
                    m_entry.EventTableTrigger = trigger;
                }
            }            
        }   
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Paints the title across the full width after the base painting.
            EventTableGraphics.DrawTopTextBox(e.Graphics, m_titleText, m_titleTextStringFormat, this.Width);
        }

        private void eventActivationControl_SelectedActivationModeChanged(object sender, EventArgs e)
        {
            CheckFinalize();
        }


        private void CheckFinalize()
        {
            // Does nothing until a trigger control is hosted, which also silences changes made
            // while Entry loads.
            if (this.ApplyButtonEnable != null && m_triggerControl != null)
            {
                EventTableFinalizeButtonEventArgs args = new EventTableFinalizeButtonEventArgs(m_triggerControl.AllowFinalizeButtonEnabled);
                args.IsDirty = true;
                ApplyButtonEnable(this, args);
            }
        }        

        private void textBoxComments_TextChanged(object sender, EventArgs e)
        {
            CheckFinalize();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // Only unhooks here; the trigger control, a child of panelTrigger, is disposed with
            // the control tree by base.Dispose.
            if(m_triggerControl != null)
            {
                m_triggerControl.SetFinalizeButtonEnabled -= new EventHandler<EventTableFinalizeButtonEventArgs>(m_triggerControl_SetFinalizeButtonEnabled);
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TriggerEditor));
            this.textBoxComments = new System.Windows.Forms.TextBox();
            this.labelComments = new System.Windows.Forms.Label();
            this.panelTrigger = new System.Windows.Forms.Panel();
            this.eventActivationControl = new EventActivationControl();
            this.SuspendLayout();
            // 
            // textBoxComments
            // 
            resources.ApplyResources(this.textBoxComments, "textBoxComments");
            this.textBoxComments.Name = "textBoxComments";
            this.textBoxComments.TextChanged += new System.EventHandler(this.textBoxComments_TextChanged);
            // 
            // labelComments
            // 
            resources.ApplyResources(this.labelComments, "labelComments");
            this.labelComments.Name = "labelComments";
            // 
            // panelTrigger
            // 
            resources.ApplyResources(this.panelTrigger, "panelTrigger");
            this.panelTrigger.Name = "panelTrigger";
            // 
            // eventActivationControl
            // 
            resources.ApplyResources(this.eventActivationControl, "eventActivationControl");
            this.eventActivationControl.Name = "eventActivationControl";
            this.eventActivationControl.SelectedActivationModeChanged += new System.EventHandler(this.eventActivationControl_SelectedActivationModeChanged);
            // 
            // TriggerEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelTrigger);
            this.Controls.Add(this.labelComments);
            this.Controls.Add(this.textBoxComments);
            this.Controls.Add(this.eventActivationControl);
            this.Name = "TriggerEditor";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
