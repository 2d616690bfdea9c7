/*
 * Edits a timer trigger, which is a custom trigger whose TriggerType is "Timer", through one
 * numeric time box bounded from 0 to 1e9. The Trigger getter creates such a trigger when none was
 * set and stores the box value in its Time attribute on every read. The setter loads Time back
 * into the box. Any value change asks for finalizing to be enabled.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using ABB.Robotics.RobotStudio.Stations;


namespace EventManager
{
	public class TimerControl : System.Windows.Forms.UserControl, IEventTableTriggerControl
    {
        /// <summary>
        /// Null until Trigger is read or set with a custom trigger.
        /// </summary>
        private EventTableTriggerCustom m_trigger;
        private System.ComponentModel.IContainer components;
        private ABB.Robotics.RobotStudio.Stations.Forms.NumericTextBox numericTextBoxTime;
		public TimerControl()
        {
            InitializeComponent();
        }

        #region IEventTableTriggerControl Members

        public ABB.Robotics.RobotStudio.Stations.EventTableTrigger Trigger
        {
            get
            {
                if (m_trigger == null)
                {
                    // Create new instance
                    m_trigger = new EventTableTriggerCustom();
                    // TriggerEditor picks TimerControl by this same type string, so the two must
                    // match.
                    m_trigger.TriggerType = "Timer";
                }
                // Set the attributes
                m_trigger.Attributes["Time"] = numericTextBoxTime.Value;

                return m_trigger;
            }
            set
            {
                m_trigger = value as EventTableTriggerCustom;
                if (m_trigger != null)
                {
                    // Requires Time to hold a boxed double; the unboxing cast throws for anything
                    // else.
                    numericTextBoxTime.Value = (double)m_trigger.Attributes["Time"];
                }
            }
        }

        #endregion

        #region IEventTableControl Members

        public bool AllowFinalizeButtonEnabled
        {
            get { return true; }
        }

        public event EventHandler<EventTableFinalizeButtonEventArgs> SetFinalizeButtonEnabled;

        public string Title
        {
            get { return EventTableResource.TRIGGER_TYPE_TIME; }
        }

        #endregion

        private void numericTextBoxTime_ValueChanged(object sender, EventArgs e)
        {
            if (this.SetFinalizeButtonEnabled != null)
            {
                // Reports true whatever the new value is.
                SetFinalizeButtonEnabled(this, new EventTableFinalizeButtonEventArgs(true));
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TimerControl));
            this.numericTextBoxTime = new ABB.Robotics.RobotStudio.Stations.Forms.NumericTextBox();
            this.SuspendLayout();
            // 
            // numericTextBoxTime
            // 
            this.numericTextBoxTime.ErrorProviderControl = null;
            resources.ApplyResources(this.numericTextBoxTime, "numericTextBoxTime");
            this.numericTextBoxTime.MaxValue = 1000000000D;
            this.numericTextBoxTime.MinValue = 0D;
            this.numericTextBoxTime.Name = "numericTextBoxTime";
            this.numericTextBoxTime.Quantity = ABB.Robotics.RobotStudio.BuiltinQuantity.Time;
            this.numericTextBoxTime.ReadOnly = false;
            this.numericTextBoxTime.ShowLabel = true;
            this.numericTextBoxTime.StepSize = 1D;
            this.numericTextBoxTime.UserEdited = false;
            this.numericTextBoxTime.Value = 0D;
            this.numericTextBoxTime.ValueChanged += new System.EventHandler(this.numericTextBoxTime_ValueChanged);
            // 
            // TimerControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.numericTextBoxTime);
            this.Name = "TimerControl";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
