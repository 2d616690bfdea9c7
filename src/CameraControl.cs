/*
 * Edits a custom action that serves as a camera action. The action is an EventTableActionCustom
 * whose ActionType is "Camera" and whose "Camera" attribute holds the chosen camera. The static
 * helpers read that attribute to build the list texts. The Action getter writes both the type and
 * the attribute, and the setter reads the camera back into the list of the active station's
 * cameras.
 */
using System.Windows.Forms;
using ABB.Robotics.RobotStudio.Stations;

namespace EventManager
{
    /// <summary>
    /// Edits a custom action of type "Camera" that keeps the chosen Camera in its "Camera"
    /// attribute.
    /// </summary>
    internal class CameraControl : EventTableControl, IEventTableActionControl
    {
        private EventTableActionCustom m_action;
        private ComboBox comboBoxCamera;

        internal CameraControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The action is not read; every camera action gets the same display name.
        /// </summary>
        internal static string GetDisplayName(EventTableAction action)
        {
            return EventTableResource.ACTION_TYPE_CAMERA;
        }

        internal static string GetParameterString(EventTableAction action)
        {
            Camera camera = GetCamera(action);
            // If the stored camera is one that IsValid refuses, NOT_IN_STATION is shown instead of
            // its name.
            return EventTableManager.IsValid(camera) ? camera.ToString() : EventTableResource.NOT_IN_STATION;
        }

        /// <summary>
        /// The cast throws for an action that is not custom. A missing "Camera" key leaves camera
        /// null, and a value that is not a Camera also gives null.
        /// </summary>
        private static Camera GetCamera(EventTableAction action)
        {
            object camera;
            ((EventTableActionCustom)action).Attributes.TryGetValue("Camera", out camera);
            return camera as Camera;
        }

        public EventTableAction Action
        {
            get
            {
                // Gives a new custom action in create mode, or refuses a loaded one that is no
                // longer valid.
                EventTableActionCustom action = Loaded(ref m_action, "Action Dead");
                // This string must match the case EventTableManager uses to choose CameraControl.
                action.ActionType = "Camera";
                // The selection is stored without an InStation check; AllowFinalizeButtonEnabled
                // only requires that it is not null.
                action.Attributes["Camera"] = comboBoxCamera.SelectedItem;
                return action;
            }
            set
            {
                // Any action that is not custom leaves m_action null, so the next read builds a
                // new one.
                m_action = value as EventTableActionCustom;
                if (m_action != null)
                {
                    comboBoxCamera.SelectedItem = GetCamera(m_action);
                }
            }
        }

        public override bool AllowFinalizeButtonEnabled
        {
            get { return comboBoxCamera.SelectedItem != null; }
        }

        public override string Title
        {
            get { return EventTableResource.ACTION_TYPE_CAMERA; }
        }

        private void InitializeComponent()
        {
            this.comboBoxCamera = AddComboBox(EventTableResource.CAMERA, 0, Station.ActiveStation.Cameras);
            this.Name = "CameraControl";
        }
    }
}
