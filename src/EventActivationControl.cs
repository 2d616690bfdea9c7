/*
 * Lets the user pick when an event is active (Always, Off or Simulation) through one drop-down. It
 * exposes the choice as EventActivationMode and forwards each index change through
 * SelectedActivationModeChanged.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace EventManager
{
    public class EventActivationControl : UserControl
    {
        #region public EventActivationControl()
        public EventActivationControl()
        {
            InitializeComponent();

            comboBoxActivation.Items.AddRange(EventTableManager.activationTypes);
            // Starts on Always. This runs in the constructor, before any handler can be attached,
            // so listeners do not hear this first selection.
            comboBoxActivation.SelectedIndex = 0;
        }

        #endregion

        #region EventActivationMode EventActivationMode
        /// <summary>
        /// Hidden from designer serialization and from the property grid, so forms hosting this
        /// control do not store a value for it.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public ABB.Robotics.RobotStudio.Stations.EventActivationMode EventActivationMode
        {
            get
            {
                // Index 0 is Always and 1 is Off; any other index, including -1, reads as
                // Simulation, matching GetActivationTypeIndexFromActivation.
                switch (comboBoxActivation.SelectedIndex)
                {
                    case 0: return ABB.Robotics.RobotStudio.Stations.EventActivationMode.Always;
                    case 1: return ABB.Robotics.RobotStudio.Stations.EventActivationMode.Off;
                    default: return ABB.Robotics.RobotStudio.Stations.EventActivationMode.Simulation;
                }
            }
            set
            {
                comboBoxActivation.SelectedIndex = EventTableManager.GetActivationTypeIndexFromActivation(value);
            }
        }
        #endregion

        #region UI controls
        // comboBoxActivation SelectedIndexChanged event
        public event EventHandler SelectedActivationModeChanged;

        private void comboBoxActivation_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (SelectedActivationModeChanged != null)
            {
                SelectedActivationModeChanged(this, e);
            }
        }

        private IContainer components;
        private Label labelActivation;
        private ComboBox comboBoxActivation;
        #endregion

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region private void InitializeComponent()
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EventActivationControl));
            this.labelActivation = new System.Windows.Forms.Label();
            this.comboBoxActivation = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // labelActivation
            // 
            resources.ApplyResources(this.labelActivation, "labelActivation");
            this.labelActivation.Name = "labelActivation";
            // 
            // comboBoxActivation
            // 
            resources.ApplyResources(this.comboBoxActivation, "comboBoxActivation");
            this.comboBoxActivation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxActivation.FormattingEnabled = true;
            this.comboBoxActivation.Name = "comboBoxActivation";
            this.comboBoxActivation.SelectedIndexChanged += new System.EventHandler(this.comboBoxActivation_SelectedIndexChanged);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelActivation);
            this.Controls.Add(this.comboBoxActivation);
            this.Name = "EventActivationControl";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
