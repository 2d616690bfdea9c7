/*
 * Edits a timer action with two radio buttons, on and off. The Action setter copies TimerEnabled
 * into both buttons. The getter creates a new timer action if none was set; otherwise it checks
 * that the stored action's project is still the active one. It then writes the On button's state
 * back and returns the action. Each button change raises SetFinalizeButtonEnabled, and finalizing
 * is never blocked.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using ABB.Robotics.RobotStudio.Stations;


namespace EventManager
{
	internal class TimerActionControl : System.Windows.Forms.UserControl, IEventTableActionControl
    {
        /// <summary>
        /// Null until Action is read or set with a timer action; a setter value of another type
        /// also leaves it null.
        /// </summary>
        private EventTableActionTimer m_action;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBoxTimer;
        private System.Windows.Forms.RadioButton radioButtonTimerOn;
        private System.Windows.Forms.RadioButton radioButtonTimerOff;
		internal TimerActionControl()
        {
            InitializeComponent();
        }

        #region IEventTableActionControl Members

        public event EventHandler<EventTableFinalizeButtonEventArgs> SetFinalizeButtonEnabled;

        public ABB.Robotics.RobotStudio.Stations.EventTableAction Action
        {
            get
            {
                if (m_action == null)
                {
                    m_action = new EventTableActionTimer();
                }
                else
                {
                    if (m_action.ContainingProject != ABB.Robotics.RobotStudio.Project.ActiveProject)
                    {
                        // Throws rather than write into an action whose project is no longer the
                        // active one.
                        throw new ABBInternal.GUISupport.CommonException("Action Dead");
                    }
                }
                m_action.TimerEnabled = this.radioButtonTimerOn.Checked;
                return m_action;
            }
            set
            {
                // The as-cast turns a non-timer action into null and leaves the buttons as they
                // were.
                m_action = value as EventTableActionTimer;
                if (m_action == null)
                {
                    return;
                }
                // Both are set: unchecking one radio button does not check the other.
                this.radioButtonTimerOn.Checked = m_action.TimerEnabled;
                this.radioButtonTimerOff.Checked = !m_action.TimerEnabled;
            }
        }

        public bool AllowFinalizeButtonEnabled
        {
            // Either button state makes a valid timer action, so finalizing is never blocked.
            get { return true; }
        }

        #endregion

        #region IEventTableControl Members

        public string Title
        {
            get { return EventTableResource.ACTION_TYPE_TIMER; }
        }

        #endregion

        private void radioButtonTimerOn_CheckedChanged(object sender, EventArgs e)
        {
            CheckFinalize();
        }

        private void radioButtonTimerOff_CheckedChanged(object sender, EventArgs e)
        {
            CheckFinalize();
        }


        /// <summary>
        /// Both button handlers call this, so switching from one button to the other raises the
        /// event twice; setting Action raises it too when the checks change.
        /// </summary>
        private void CheckFinalize()
        {
            if (this.SetFinalizeButtonEnabled != null)
            {
                SetFinalizeButtonEnabled(this, new EventTableFinalizeButtonEventArgs(this.AllowFinalizeButtonEnabled));
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// On starts checked, so a new action read before any setter comes back with TimerEnabled
        /// true.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TimerActionControl));
            this.groupBoxTimer = new System.Windows.Forms.GroupBox();
            this.radioButtonTimerOn = new System.Windows.Forms.RadioButton();
            this.radioButtonTimerOff = new System.Windows.Forms.RadioButton();
            this.groupBoxTimer.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxTimer
            // 
            this.groupBoxTimer.Controls.Add(this.radioButtonTimerOn);
            this.groupBoxTimer.Controls.Add(this.radioButtonTimerOff);
            resources.ApplyResources(this.groupBoxTimer, "groupBoxTimer");
            this.groupBoxTimer.Name = "groupBoxTimer";
            this.groupBoxTimer.TabStop = false;
            // 
            // radioButtonTimerOn
            // 
            resources.ApplyResources(this.radioButtonTimerOn, "radioButtonTimerOn");
            this.radioButtonTimerOn.Checked = true;
            this.radioButtonTimerOn.Name = "radioButtonTimerOn";
            this.radioButtonTimerOn.TabStop = true;
            this.radioButtonTimerOn.UseVisualStyleBackColor = true;
            this.radioButtonTimerOn.CheckedChanged += new System.EventHandler(this.radioButtonTimerOn_CheckedChanged);
            // 
            // radioButtonTimerOff
            // 
            resources.ApplyResources(this.radioButtonTimerOff, "radioButtonTimerOff");
            this.radioButtonTimerOff.Name = "radioButtonTimerOff";
            this.radioButtonTimerOff.UseVisualStyleBackColor = true;
            this.radioButtonTimerOff.CheckedChanged += new System.EventHandler(this.radioButtonTimerOff_CheckedChanged);
            // 
            // TimerActionControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxTimer);
            this.Name = "TimerActionControl";
            this.groupBoxTimer.ResumeLayout(false);
            this.groupBoxTimer.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
