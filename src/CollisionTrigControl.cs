/*
 * Edits a collision trigger for the event table: one combo box picks a collision set from the
 * active station and another picks one of four collision event types. The host assigns Trigger to
 * load an existing trigger or to start a new one. It then reads Trigger to get that trigger filled
 * from the current selections, and the read throws CommonException if the trigger or the chosen
 * set is no longer in the active station. A change in either combo box raises
 * SetFinalizeButtonEnabled, which reports whether a real collision set is selected.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;
using ABBInternal.GUISupport;

namespace EventManager
{
    internal class CollisionTrigControl : UserControl, IEventTableTriggerControl
    {
        #region private EventTableTriggerCollision m_triggerColl;
        /// <summary>
        /// The trigger being edited. It stays null until the setter receives a collision trigger or
        /// the getter creates one, and later reads return this same instance.
        /// </summary>
        private EventTableTriggerCollision m_triggerColl;
        #endregion

        #region private bool m_createMode;
        /// <summary>
        /// True after the setter was given null or a non-collision trigger; it makes the getter
        /// skip the in-station check on m_triggerColl, which the getter may have just created.
        /// </summary>
        private bool m_createMode;
        #endregion

        #region internal CollisionTrigControl()
        internal CollisionTrigControl()
        {
            // Fills the type list in the same order as the index switch in CollisionEvent.
            InitializeComponent();

            // Add items to ComboBoxes
            comboBoxCollisionType.Items.AddRange(EventTableManager.collisionTypes);
        }
        #endregion

        #region CollisionSet SelectedCollisionSet
        /// <summary>
        /// Reads null both with no selection and when the placeholder string at index 0 is
        /// selected, since neither is a CollisionSet.
        /// </summary>
        private CollisionSet SelectedCollisionSet
        {
            get
            {
                // The collision set is retrieved from the collision set comboBox.
                return comboBoxCollisionSet.SelectedItem as CollisionSet;
            }
            set
            {
                comboBoxCollisionSet.SelectedItem = value;
            }
        }
        #endregion

        #region internal CollisionEvent CollisionEvent
        /// <summary>
        /// Each index must map to the same CollisionEvent that
        /// GetCollisionTypeIndexFromCollisionType returns for it, or a saved type reloads as a
        /// different one. Any index outside 0–2, including -1 with no selection, reads as
        /// NearMissEnd.
        /// </summary>
        internal CollisionEvent CollisionEvent
        {
            get
            {
                switch (comboBoxCollisionType.SelectedIndex)
                {
                    case 0: return CollisionEvent.CollisionStart;
                    case 1: return CollisionEvent.CollisionEnd;
                    case 2: return CollisionEvent.NearMissStart;
                    default: return CollisionEvent.NearMissEnd;
                }
            }
            set
            {
                // Goes through the shared mapping; for example NearMissStart gives index 2.
                comboBoxCollisionType.SelectedIndex = EventTableManager.GetCollisionTypeIndexFromCollisionType(value);
            }
        }
        #endregion

        #region IEventTableTriggerControl members
        /// <summary>
        /// Only checks that a CollisionSet object is selected, not that it is still in the active
        /// station; the Trigger getter checks that and may still throw.
        /// </summary>
        public bool AllowFinalizeButtonEnabled
        {
            // This method checks if any collisionset has been selected.
            get { return SelectedCollisionSet != null; }
        }

        /// <summary>
        /// Raised by CheckFinalize with the current AllowFinalizeButtonEnabled value; with no
        /// handlers attached nothing is sent.
        /// </summary>
        public event EventHandler<EventTableFinalizeButtonEventArgs> SetFinalizeButtonEnabled;

        public EventTableTrigger Trigger
        {
            get
            {
                // Null if a new Trigger is being created
                if (m_triggerColl == null)
                {
                    m_triggerColl = new EventTableTriggerCollision();
                }
                else
                {
                    if (!m_createMode)
                    {
                        if (!EventTableManager.IsValid(m_triggerColl))
                        {
                            // EventTableManager.GetErrorMessageFromExceptionMessage matches this
                            // exact message text to pick the not-in-station message, so the two
                            // must stay equal.
                            throw new CommonException("Trigger Dead");
                        }
                    }
                }

                // Clears any error mark the setter showed before the selected set is checked
                // again.
                errorProviderCollisionSet.SetError(comboBoxCollisionSet, string.Empty);

                CollisionSet collisionSet = SelectedCollisionSet;
                // IsValid is false for null, so leaving the placeholder selected also throws here,
                // with UNKNOWN as the parameter.
                if (!EventTableManager.IsValid(collisionSet))
                {
                    throw new CommonException("CollisionSet Dead", 
                        collisionSet != null ? collisionSet.ToString() : EventTableResource.UNKNOWN);
                }

                // Writes into the instance handed to the setter, so an existing trigger is changed
                // in place.
                m_triggerColl.CollisionSet      = collisionSet;
                m_triggerColl.CollisionEventType = CollisionEvent;

                return m_triggerColl;
            }
            set
            {
                // A trigger that is not a collision trigger, or null, becomes null here and is
                // handled as a new trigger.
                m_triggerColl = value as EventTableTriggerCollision;
                // Execute when the current trigger is collision trigger
                if (m_triggerColl != null)
                {
                    // Sets this control's data from the values of the input trigger
                    CollisionEvent = m_triggerColl.CollisionEventType;
                    m_createMode = false;
                }
                else
                {
                    // Create an new one: delayed actual trigger creation
                    m_createMode = true;
                    // Sets this control's standard CollisionEvent to the first collision type.
                    comboBoxCollisionType.SelectedIndex = 0;
                }

                // Fills the comboBox with the CollisionSets in the current active station.
                Station station = Station.ActiveStation;

                // Only an existing trigger whose set is in the active station takes the short
                // path. A set no longer in the station gets an error mark and falls through to the
                // placeholder list.
                if (m_triggerColl != null)
                {
                    if (!EventTableManager.IsValid(m_triggerColl.CollisionSet))
                    {
                        string name = (m_triggerColl.CollisionSet != null) ? m_triggerColl.CollisionSet.ToString() : EventTableResource.UNKNOWN;
                        errorProviderCollisionSet.SetError(comboBoxCollisionSet,
                            string.Format(EventTableResource.COLLISION_SET_NOT_IN_STN, name));
                    }
                    else
                    {
                        // This path adds no placeholder, so every item is a CollisionSet and the
                        // trigger's set can be selected directly.
                        comboBoxCollisionSet.Items.Clear();
                        comboBoxCollisionSet.Items.AddRange(station.CollisionSets.ToArray());
                        SelectedCollisionSet = m_triggerColl.CollisionSet;
                        return;
                    }
                }

                // The list starts again from the item the designer loads from resources, which is
                // not a CollisionSet, and the sets go after it. Index 0 is that item, so
                // SelectedCollisionSet reads null and finalizing stays disabled until the user picks
                // a real set.
                comboBoxCollisionSet.Items.Clear();
                // Uses the same resource key as InitializeComponent, so the placeholder text
                // matches the one shown when the control was built.
                comboBoxCollisionSet.Items.Add(new ComponentResourceManager(typeof(CollisionTrigControl)).GetString("comboBoxCollisionSet.Items"));
                comboBoxCollisionSet.Items.AddRange(station.CollisionSets.ToArray());
                comboBoxCollisionSet.SelectedIndex = 0;
            }
        }
        #endregion

        #region public string Title
        public string Title
        {
            get { return EventTableResource.COLLISION_TRIGGER_TITLE; }
        }
        #endregion

        #region IEventTableControl members
        private void comboBoxCollisionSet_SelectedValueChanged(object sender, EventArgs e)
        {
            CheckFinalize();
        }
        #endregion

        #region CheckFinalize
        /// <summary>
        /// Sends the result of AllowFinalizeButtonEnabled to listeners; it is called on each
        /// selection change in either combo box.
        /// </summary>
        private void CheckFinalize()
        {
            if (this.SetFinalizeButtonEnabled != null)
            {
                SetFinalizeButtonEnabled(this, new EventTableFinalizeButtonEventArgs(AllowFinalizeButtonEnabled));
            }
        }
        #endregion

        private void comboBoxCollisionType_SelectedValueChanged(object sender, EventArgs e)
        {
            CheckFinalize();
        }

        #region IContainer components;
        private IContainer components;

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
        /// <summary>
        /// Designer-built layout: the collision set combo starts with the resource placeholder as
        /// its only item, and both combos are drop-down lists, so only existing entries can be
        /// picked.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CollisionTrigControl));
            this.labelCollisonSet = new System.Windows.Forms.Label();
            this.labelCollisionType = new System.Windows.Forms.Label();
            this.comboBoxCollisionSet = new System.Windows.Forms.ComboBox();
            this.comboBoxCollisionType = new System.Windows.Forms.ComboBox();
            this.components = new System.ComponentModel.Container();
            this.errorProviderCollisionSet = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderCollisionSet)).BeginInit();
            this.SuspendLayout();
            // 
            // labelCollisonSet
            // 
            resources.ApplyResources(this.labelCollisonSet, "labelCollisonSet");
            this.labelCollisonSet.Name = "labelCollisonSet";
            // 
            // labelCollisionType
            // 
            resources.ApplyResources(this.labelCollisionType, "labelCollisionType");
            this.labelCollisionType.Name = "labelCollisionType";
            // 
            // comboBoxCollisionSet
            // 
            this.comboBoxCollisionSet.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCollisionSet.FormattingEnabled = true;
            this.comboBoxCollisionSet.Items.AddRange(new object[] {
            resources.GetString("comboBoxCollisionSet.Items")});
            resources.ApplyResources(this.comboBoxCollisionSet, "comboBoxCollisionSet");
            this.comboBoxCollisionSet.Name = "comboBoxCollisionSet";
            this.comboBoxCollisionSet.SelectedValueChanged += new System.EventHandler(this.comboBoxCollisionSet_SelectedValueChanged);
            // 
            // comboBoxCollisionType
            // 
            this.comboBoxCollisionType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCollisionType.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxCollisionType, "comboBoxCollisionType");
            this.comboBoxCollisionType.Name = "comboBoxCollisionType";
            this.comboBoxCollisionType.SelectedValueChanged += new System.EventHandler(this.comboBoxCollisionType_SelectedValueChanged);
            // 
            // errorProviderCollisionSet
            // 
            this.errorProviderCollisionSet.ContainerControl = this;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelCollisonSet);
            this.Controls.Add(this.labelCollisionType);
            this.Controls.Add(this.comboBoxCollisionSet);
            this.Controls.Add(this.comboBoxCollisionType);
            this.Name = "CollisionTrigControl";
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderCollisionSet)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region UI controls
        private Label labelCollisonSet;
        private Label labelCollisionType;
        private ComboBox comboBoxCollisionSet;
        private ComboBox comboBoxCollisionType;
        private ErrorProvider errorProviderCollisionSet;
        #endregion
    }
}
