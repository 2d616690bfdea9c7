/*
 * Edits an EventTableActionShow: an object combo box on row 0 and a Show/Hide radio pair on row 1,
 * with Show checked by default. Setting Action loads a show action into the controls, and reading
 * it writes them back.
 */
using System.Windows.Forms;
using ABB.Robotics.RobotStudio.Stations;

namespace EventManager
{
    /// <summary>
    /// Edits a show/hide action: the object and whether it is shown or hidden.
    /// </summary>
    internal class ShowHideObjectControl : EventTableControl, IEventTableActionControl
    {
        private EventTableActionShow m_action;
        private ComboBox comboBoxObject;
        private RadioButton radioButtonShow;
        private RadioButton radioButtonHide;

        internal ShowHideObjectControl()
        {
            InitializeComponent();
        }

        public EventTableAction Action
        {
            get
            {
                // Only radioButtonShow is read, so Hide means Show unchecked; this relies on the
                // pair excluding each other, as ShowHideStoresHide checks.
                EventTableActionShow action = Loaded(ref m_action, "Action Dead");
                action.Object = InStation<GraphicComponent>(comboBoxObject.SelectedItem, "Graphic Component Dead");
                action.ShowObject = radioButtonShow.Checked;
                return action;
            }
            set
            {
                m_action = value as EventTableActionShow;
                if (m_action != null)
                {
                    comboBoxObject.SelectedItem = m_action.Object;
                    radioButtonShow.Checked = m_action.ShowObject;
                    // Setting only Show to false would leave neither button checked, so Hide is
                    // set too.
                    radioButtonHide.Checked = !m_action.ShowObject;
                }
            }
        }

        public override bool AllowFinalizeButtonEnabled
        {
            // Finish needs an object; the show/hide choice always has a value.
            get { return comboBoxObject.SelectedItem != null; }
        }

        public override string Title
        {
            get { return EventTableResource.ACTION_TYPE_SHOW_HIDE_OBJECT; }
        }

        private void InitializeComponent()
        {
            this.comboBoxObject = AddComboBox(EventTableResource.OBJECT, 0, Station.ActiveStation.GraphicComponents);
            this.radioButtonShow = AddRadioButton(EventTableResource.SHOW, 1, 100);
            this.radioButtonShow.Checked = true;
            this.radioButtonHide = AddRadioButton(EventTableResource.HIDE, 1, 190);
            this.Name = "ShowHideObjectControl";
        }
    }
}
