/*
 * Hosts one action editor control so that it fills the view, and passes its finalize-button state
 * up to the owner. The Control setter comes first: it disposes any previous control, unhooks it,
 * and keeps the new one as the action control only if it implements IEventTableActionControl.
 * Setting Action then loads the action into that control, raises ValidFromStart with the control's
 * current permission, and subscribes so that later changes arrive through Valid. OnApply reads
 * Action back so the control writes its inputs into the action object.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;
using ABBInternal.GUISupport;
using ABB.Robotics.RobotStudio.Environment;

namespace EventManager
{
    class SingleActionEditor : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Null when nothing is hosted or the hosted control is not an action editor; the members
        /// below check for that before using it.
        /// </summary>
        IEventTableActionControl m_actionControl;
        private System.ComponentModel.IContainer components;

		internal SingleActionEditor()
        {
            InitializeComponent();
        }

        public event EventHandler<EventTableFinalizeButtonEventArgs> Valid;
        public event EventHandler<EventTableFinalizeButtonEventArgs> ValidFromStart;

        internal System.Windows.Forms.UserControl Control
        {
            set
            {
                // Disposing the old control also removes it and releases its handle.
                if (Controls.Count > 0)
                {
                    Controls[0].Dispose();
                }
                Controls.Clear();

                // Removed before the field is cleared so a disposed control no longer forwards to
                // Valid.
                if (m_actionControl != null)
                {
                    m_actionControl.SetFinalizeButtonEnabled -= new EventHandler<EventTableFinalizeButtonEventArgs>(m_actionControl_SetFinalizeButtonEnabled);
                    m_actionControl = null;
                }

                // A null value leaves the editor empty: Action then does nothing and
                // AllowApplyButton returns true.
                if (value == null)
                {
                    return;
                }
                this.Controls.Add(value);
                value.Dock = DockStyle.Fill;
                // The as-cast yields null for a control that is not an action editor, so it is
                // shown but never hooked.
                m_actionControl = value as IEventTableActionControl;
            }
        }

        void m_actionControl_SetFinalizeButtonEnabled(object sender, EventTableFinalizeButtonEventArgs e)
        {
            Valid(this, e);
        }

        internal EventTableAction Action
        {
            set
            {
                if (m_actionControl != null)
                {
                    m_actionControl.Action = value;
                    // Carries the state right after loading; later changes come through Valid once
                    // the handler below is hooked.
                    ValidFromStart(this, new EventTableFinalizeButtonEventArgs(m_actionControl.AllowFinalizeButtonEnabled));
                    // Unhooked first, so setting Action again on the same control hooks it once.
                    m_actionControl.SetFinalizeButtonEnabled -= new EventHandler<EventTableFinalizeButtonEventArgs>(m_actionControl_SetFinalizeButtonEnabled);
                    m_actionControl.SetFinalizeButtonEnabled += new EventHandler<EventTableFinalizeButtonEventArgs>(m_actionControl_SetFinalizeButtonEnabled);
                }
            }
        }

        internal string ActionControlTitle
        {
            get
            {
                if (m_actionControl == null)
                {
                    return null;
                }
                return m_actionControl.Title;
            }
        }

        internal bool AllowApplyButton
        {
            get
            {
                // With no action control nothing blocks applying, so the button is allowed.
                if (m_actionControl == null)
                {
                    return true;
                }
                return m_actionControl.AllowFinalizeButtonEnabled;
            }
        }

        internal void OnApply()
        {
            // Reading Action makes the control write its inputs into the action object. The timer
            // control also throws here when the action's project is no longer the active one. With
            // no action control (a notice control or no action) there is nothing to write.
            EventTableAction action = m_actionControl?.Action;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // Unhooks the hosted control so it keeps no reference back to this editor.
            if (m_actionControl != null)
            {
                m_actionControl.SetFinalizeButtonEnabled -= new EventHandler<EventTableFinalizeButtonEventArgs>(m_actionControl_SetFinalizeButtonEnabled);
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SingleActionEditor));
            this.SuspendLayout();
            // 
            // SingleActionEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "SingleActionEditor";
            this.ResumeLayout(false);

        }
    }
}
