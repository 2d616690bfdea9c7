/*
 * Registers the event manager ribbon command and opens the event manager window once. It also maps
 * between event table objects, combo box indices and display strings. The string arrays at the end
 * set combo box order, and several index methods depend on that order. Trigger and action controls
 * and labels are picked by the runtime type of the object, and custom actions and triggers are
 * told apart by their type string. It also checks whether project objects belong to the active
 * project and turns CommonException messages into user text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.RobotStudio.Stations;
using ABBInternal.GUISupport;

namespace EventManager
{
    public static class EventTableManager
    {
        #region Public methods

        /// <summary>
        /// Returns at once if a window with the key "EventManager" already exists, so repeated
        /// commands do not add a second window.
        /// </summary>
        public static void InitEventTableManager()
        {
            if (UIEnvironment.Windows["EventManager"] != null) 
                return;

            var eventTableManagerUi = new EventTableManagerUI();

            // The window's tab visibility defaults to off and is then turned on only for the
            // Simulation tab.
            var eventManagerWindow = new DocumentWindow("EventManager", eventTableManagerUi, EventTableResource.EventManager)
                                         {DefaultTabVisibility = false};
            eventManagerWindow.SetTabVisibility("Simulation", true);
            UIEnvironment.Windows.Add(eventManagerWindow);
            
        }
        #endregion

        #region CommandBarButton Initialize
        /// <summary>
        /// Hooks the two handlers below to the ribbon button with the ID EventManager.
        /// </summary>
        public static void Initialize()
        {
            CommandBarButton eventTableManagerCommand = CommandBarButton.FromID("EventManager");
            eventTableManagerCommand.UpdateCommandUI += EventTableManager_UpdateCommandUI;
            eventTableManagerCommand.ExecuteCommand += EventTableManager_ExecuteCommand;
        }
        #endregion

        #region EventTableManagerButton's switching enable/disable depending on activeObject
        private static void EventTableManager_UpdateCommandUI(object sender, UpdateCommandUIEventArgs e)
        {
            // The button stays disabled for any other project type and when there is no project.
            e.Enabled = Project.ActiveProject is Station;
        }
        #endregion

        #region EventTableManager_ExecuteCommand
        private static void EventTableManager_ExecuteCommand(object sender, ExecuteCommandEventArgs e)
        {
            InitEventTableManager();
        }
        #endregion

        #region Internal methods

        #region GetActivationTypeIndexFromActivation
        /// <summary>
        /// Inverse of the EventActivationControl getter: Always gives 0, Off gives 1, and every
        /// other mode, such as Simulation, gives 2.
        /// </summary>
        internal static int GetActivationTypeIndexFromActivation(EventActivationMode activationMode)
        {
            switch (activationMode)
            {
                case EventActivationMode.Always:
                    return 0;
                case EventActivationMode.Off:
                    return 1;
                default:
                    return 2;
            }
        }
        #endregion

        #region GetActionControlFromChosenActionString
        /// <summary>
        /// Looks up the string's position in actionTypes; for example, ACTION_TYPE_CAMERA is at
        /// index 7 and gives a CameraControl. ACTION_TYPE_NOTHING at index 8, or a string not in
        /// the array (index -1), returns null.
        /// </summary>
        internal static UserControl GetActionControlFromChosenActionString(string action)
        {
            switch (Array.IndexOf(actionTypes, action))
            {
                case 0: return new IOControl();
                case 1: return new AttachControl();
                case 2: return new DetachControl();
                case 3: return new SimMonitorActionControl();
                case 4: return new MechanicalPoseControl();
                case 5: return new MoveObjectControl();
                case 6: return new ShowHideObjectControl();
                case 7: return new CameraControl();
            }
            return null;
        }
        #endregion

        #region GetTriggerControlFromChosenTriggerString
        /// <summary>
        /// A string not found in triggerTypes gives -1 and returns null.
        /// </summary>
        internal static UserControl GetTriggerControlFromChosenTriggerString(string trigger)
        {
            // The case numbers are positions in triggerTypes and must follow its order.
            switch (Array.IndexOf(triggerTypes, trigger))
            {
                case 0: return new IOControl();
                // Index 1 holds TRIGGER_TYPE_LOGIC, so choosing the logic trigger opens a
                // ConnectionControl.
                case 1: return new ConnectionControl();
                case 2: return new CollisionTrigControl();
                case 3: return new TimerControl();
            }
            return null;
        }
        #endregion

        #region GetActionControlFromChosenAction
        /// <summary>
        /// Chooses by the runtime type of the action rather than by a string, so it also covers
        /// EventTableActionTimer. A null action matches none of the checks and returns null.
        /// </summary>
        internal static UserControl GetActionControlFromChosenAction(EventTableAction action)
        {
            if (action is EventTableActionIO) return new IOControl();
            if (action is EventTableActionAttach) return new AttachControl();
            if (action is EventTableActionDetach) return new DetachControl();
            if (action is EventTableActionMonitor) return new SimMonitorActionControl();
            if (action is EventTableActionTimer) return new TimerActionControl();
            if (action is EventTableActionMechanicalPose) return new MechanicalPoseControl();
            if (action is EventTableActionMove) return new MoveObjectControl();
            if (action is EventTableActionShow) return new ShowHideObjectControl();
            // A VSTA macro action gets a plain panel holding one docked message label in place of
            // an editor.
            if (action is EventTableActionVstaMacro) return new UserControl{Controls = { new Label {Height = 50, Text = "VSTA no longer supported!",
                Dock = DockStyle.Top, TextAlign = ContentAlignment.MiddleCenter} }};
            var customAction = action as EventTableActionCustom;
            if (customAction != null)
            {
                // Custom actions are told apart only by their ActionType string; only "Camera" is
                // handled, and others return null.
                switch (customAction.ActionType)
                {
                    case "Camera": return new CameraControl();
                }
            }

            return null;
        }
        #endregion

        #region GetTriggerTypeName
        /// <summary>
        /// Gives the trigger type label from the runtime type. A custom trigger counts only if its
        /// TriggerType is "Timer", and null or any other trigger gives UNKNOWN.
        /// </summary>
        internal static string GetTriggerTypeName(EventTableTrigger eventTableTrigger)
        {
            if (eventTableTrigger is EventTableTriggerIO)
            {
                return EventTableResource.TRIGGER_TYPE_IO;
            }
            if (eventTableTrigger is EventTableTriggerCollision)
            {
                return EventTableResource.TRIGGER_TYPE_COLLISION;
            }
            if (eventTableTrigger is EventTableTriggerLogic)
            {
                return EventTableResource.TRIGGER_TYPE_LOGIC;
            }
            var customTrigger = eventTableTrigger as EventTableTriggerCustom;
            if (customTrigger != null)
            {
                switch (customTrigger.TriggerType)
                {
                    case "Timer": return EventTableResource.TRIGGER_TYPE_TIME;
                }
            }
            return EventTableResource.UNKNOWN;
        }
        #endregion

        #region GetCollisionTypeIndexFromCollisionType
        /// <summary>
        /// Inverse of the CollisionTrigControl.CollisionEvent getter: CollisionEnd gives 1, while
        /// NearMissEnd or any other value gives 3, the last index of collisionTypes.
        /// </summary>
        internal static int GetCollisionTypeIndexFromCollisionType(CollisionEvent collisionEvent)
        {
            switch (collisionEvent)
            {
                case CollisionEvent.CollisionStart: return 0;
                case CollisionEvent.CollisionEnd: return 1;
                case CollisionEvent.NearMissStart: return 2;
                default: return 3;
            }
        }
        #endregion

        #region GetActionNameFromAction
        /// <summary>
        /// Gives the name shown for an action. IO actions show their own Name and VSTA actions
        /// their MacroName, camera actions ask CameraControl, and the rest show a fixed type label;
        /// null or unknown actions give ACTION_TYPE_NOTHING.
        /// </summary>
        internal static string GetActionNameFromAction(EventTableAction action)
        {
            if (action is EventTableActionAttach) return EventTableResource.ACTION_TYPE_ATTACH;
            if (action is EventTableActionDetach) return EventTableResource.ACTION_TYPE_DETACH;
            if (action is EventTableActionIO) return ((EventTableActionIO) action).Name;
            if (action is EventTableActionMonitor) return EventTableResource.ACTION_TYPE_TCP_TRACE;
            if (action is EventTableActionTimer) return EventTableResource.ACTION_TYPE_TIMER;
            if (action is EventTableActionMechanicalPose) return EventTableResource.ACTION_TYPE_POSE;
            if (action is EventTableActionMove) return EventTableResource.ACTION_TYPE_MOVE;
            if (action is EventTableActionShow) return EventTableResource.ACTION_TYPE_SHOW_HIDE_OBJECT;
            if (action is EventTableActionVstaMacro) return ((EventTableActionVstaMacro) action).MacroName;
            var customAction = action as EventTableActionCustom;
            if (customAction != null)
            {
                switch (customAction.ActionType)
                {
                    case "Camera": return CameraControl.GetDisplayName(action);
                }
            }

            return EventTableResource.ACTION_TYPE_NOTHING;
        }
        #endregion

        #region GetActionTypeFromAction
        /// <summary>
        /// Same checks as GetActionNameFromAction but always returns the type label, so an IO
        /// action gives ACTION_TYPE_CHANGE_IO in place of its name.
        /// </summary>
        internal static string GetActionTypeFromAction(EventTableAction action)
        {
            if (action is EventTableActionAttach) return EventTableResource.ACTION_TYPE_ATTACH;
            if (action is EventTableActionDetach) return EventTableResource.ACTION_TYPE_DETACH;
            if (action is EventTableActionIO) return EventTableResource.ACTION_TYPE_CHANGE_IO;
            if (action is EventTableActionMonitor) return EventTableResource.ACTION_TYPE_TCP_TRACE;
            if (action is EventTableActionTimer) return EventTableResource.ACTION_TYPE_TIMER;
            if (action is EventTableActionMechanicalPose) return EventTableResource.ACTION_TYPE_POSE;
            if (action is EventTableActionMove) return EventTableResource.ACTION_TYPE_MOVE;
            if (action is EventTableActionShow) return EventTableResource.ACTION_TYPE_SHOW_HIDE_OBJECT;
            if (action is EventTableActionVstaMacro) return EventTableResource.ACTION_TYPE_VSTA_MACRO;
            var customAction = action as EventTableActionCustom;
            if (customAction != null)
            {
                switch (customAction.ActionType)
                {
                    case "Camera": return EventTableResource.ACTION_TYPE_CAMERA;
                }
            }
            return EventTableResource.ACTION_TYPE_NOTHING;
        }
        #endregion

        #region GetParameterString
        /// <summary>
        /// Builds the parameter text for each action type. Objects not in the active project show
        /// NOT_IN_STATION, and null or unhandled actions give an empty string.
        /// </summary>
        internal static string GetActionParameterString(EventTableAction action)
        {
            var actionIo = action as EventTableActionIO;
            if(actionIo != null)
            {
                // An int value of -1 shows as blank; any other value, for example 1, shows as its
                // ToString text "1".
                if (actionIo.Value is int && (int) actionIo.Value == -1)
                {
                    return string.Empty;
                }
                return actionIo.Value.ToString();
            }

            var actionAttach = action as EventTableActionAttach;
            if(actionAttach != null)
            {
                if (!IsValid(actionAttach.AttachmentParent))
                {
                    return EventTableResource.NOT_IN_STATION;
                }

                string child;
                // FindNearest takes precedence over any set child, so the child is not checked
                // then; otherwise a child not in the station makes the whole result
                // NOT_IN_STATION.
                if (actionAttach.FindNearest)
                {
                    child = EventTableResource.FIND_CLOSEST_OBJECT;
                }
                else if (IsValid(actionAttach.AttachmentChild))
                {
                    child = actionAttach.AttachmentChild.ToString();
                }
                else
                {
                    return EventTableResource.NOT_IN_STATION;
                }

                // Gives "Parent -> Child", using the parent's Name and the child's ToString text.
                return $"{actionAttach.AttachmentParent.Name} -> {child}";
            }

            var actionDetach = action as EventTableActionDetach;
            if(actionDetach != null)
            {
                if (!IsValid(actionDetach.AttachmentParent))
                {
                    return EventTableResource.NOT_IN_STATION;
                }

                // Unlike attach, a missing or invalid child does not fail here: it shows
                // ANY_OBJECT after the arrow.
                string child = IsValid(actionDetach.AttachmentChild) ? actionDetach.AttachmentChild.ToString() : EventTableResource.ANY_OBJECT;

                return $"{actionDetach.AttachmentParent.Name} <- {child}";
            }

            var actionMonitor = action as EventTableActionMonitor;
            if(actionMonitor != null)
            {
                return actionMonitor.MonitorEnabled ? EventTableResource.ON : EventTableResource.OFF;
            }

            var actionTimer = action as EventTableActionTimer;
            if(actionTimer != null)
            {
                return actionTimer.TimerEnabled ? EventTableResource.ON : EventTableResource.OFF;
            }

            var actionPose = action as EventTableActionMechanicalPose;
            if(actionPose != null)
            {
                // The mechanism part falls back to NOT_IN_STATION, but the pose name is shown as
                // stored.
                return $"{GetObjectString(actionPose.Mechanism)} : {actionPose.ToPoseName}";
            }

            var actionMove = action as EventTableActionMove;
            if(actionMove != null)
            {
                return GetObjectString(actionMove.Object);
            }

            var actionShow = action as EventTableActionShow;
            if(actionShow != null)
            {
                // For example, a shown object gives the SHOW text, a colon, then the object's text
                // or NOT_IN_STATION.
                return $"{(actionShow.ShowObject ? EventTableResource.SHOW : EventTableResource.HIDE)}: {GetObjectString(actionShow.Object)}";
            }

            var customAction = action as EventTableActionCustom;
            if (customAction != null)
            {
                switch (customAction.ActionType)
                {
                    case "Camera": return CameraControl.GetParameterString(action);
                }
            }
            return string.Empty;
        }
        #endregion

        #region IsValid
        // See if a ProjectObject is in the current station
        internal static bool IsValid(ProjectObject projectObject)
        {
            // Null gives false; otherwise the object counts only if its ContainingProject equals
            // the active project under ==.
            if (projectObject == null) return false;
            return projectObject.ContainingProject == Project.ActiveProject;
        }
        #endregion

        #region GetObjectString
        /// <summary>
        /// Display text for an object, or NOT_IN_STATION when IsValid fails, null included.
        /// </summary>
        private static string GetObjectString(ProjectObject projectObject)
        {
            if (!IsValid(projectObject))
            {
                return EventTableResource.NOT_IN_STATION;
            }
            return projectObject.ToString();
        }
        #endregion

        #region GetErrorMessageFromExceptionMessage
        /// <summary>
        /// Matches the exact Message strings thrown elsewhere, such as "Trigger Dead" and
        /// "CollisionSet Dead" from CollisionTrigControl.Trigger. The first three cases give fixed
        /// text, the other eight format ex.Parameter into their message, and any other message
        /// gives an empty string.
        /// </summary>
        internal static string GetErrorMessageFromExceptionMessage(CommonException ex)
        {
            switch (ex.Message)
            {
                case "Entry Dead":
                    return EventTableResource.ENTRY_NOT_IN_STN;
                case "Trigger Dead":
                    return EventTableResource.TRIGGER_NOT_IN_STN;
                case "Action Dead":
                    return EventTableResource.ACTION_NOT_IN_STN;
                case "Ctrl Dead":
                    return string.Format(EventTableResource.CTRL_NOT_IN_STATION, ex.Parameter);
                case "CollisionSet Dead":
                    return string.Format(EventTableResource.COLLISION_SET_NOT_IN_STN, ex.Parameter);
                case "Attach Parent Dead":
                    return string.Format(EventTableResource.ATTACH_PARENT_NOT_IN_STN, ex.Parameter);
                case "Attach Child Dead":
                    return string.Format(EventTableResource.ATTACH_CHILD_NOT_IN_STN, ex.Parameter);
                case "Detach Parent Dead":
                    return string.Format(EventTableResource.DETACH_PARENT_NOT_IN_STN, ex.Parameter);
                case "Detach Child Dead":
                    return string.Format(EventTableResource.DETACH_CHILD_NOT_IN_STN, ex.Parameter);
                case "Mechanism Dead":
                    return string.Format(EventTableResource.MECHANISM_NOT_IN_STN, ex.Parameter);
                case "Graphic Component Dead":
                    return string.Format(EventTableResource.OBJECT_NOT_IN_STN, ex.Parameter);
                default:
                    return string.Empty;
            }
        }
        #endregion

        #endregion

        #region EventTable related collections/constants
        /// <summary>
        /// The order gives the indices used by GetActionControlFromChosenActionString. There are
        /// nine entries, and index 8, ACTION_TYPE_NOTHING, has no control.
        /// </summary>
        internal static string[] actionTypes = {
            EventTableResource.ACTION_TYPE_CHANGE_IO,
            EventTableResource.ACTION_TYPE_ATTACH,EventTableResource.ACTION_TYPE_DETACH,
            EventTableResource.ACTION_TYPE_TCP_TRACE,
            EventTableResource.ACTION_TYPE_POSE,
            EventTableResource.ACTION_TYPE_MOVE,EventTableResource.ACTION_TYPE_SHOW_HIDE_OBJECT,
            EventTableResource.ACTION_TYPE_CAMERA,EventTableResource.ACTION_TYPE_NOTHING
        };

        /// <summary>
        /// The order sets the combo box indices used by GetTriggerControlFromChosenTriggerString.
        /// </summary>
        internal static string[] triggerTypes = {
            EventTableResource.TRIGGER_TYPE_IO, EventTableResource.TRIGGER_TYPE_LOGIC,
            EventTableResource.TRIGGER_TYPE_COLLISION, EventTableResource.TRIGGER_TYPE_TIME
        };

        /// <summary>
        /// Index order must match EventActivationControl and GetActivationTypeIndexFromActivation:
        /// on is 0, off is 1, simulation is 2.
        /// </summary>
        internal static string[] activationTypes = {
            EventTableResource.ACTIVATION_TYPE_ON,
            EventTableResource.ACTIVATION_TYPE_OFF,
            EventTableResource.ACTIVATION_TYPE_SIMULATION,
        };

		/// <summary>
		/// Index order must match both CollisionTrigControl.CollisionEvent and
		/// GetCollisionTypeIndexFromCollisionType: started is 0, ended is 1, near miss started is
		/// 2, near miss ended is 3.
		/// </summary>
		internal static string[] collisionTypes = {
            EventTableResource.COLLISION_TYPE_STARTED, EventTableResource.COLLISION_TYPE_ENDED,
            EventTableResource.COLLISION_TYPE_NEAR_MISS_STARTED, EventTableResource.COLLISION_TYPE_NEAR_MISS_ENDED
        };

		/// <summary>
		/// Six condition labels, ANALOG_CONDITION_0 to ANALOG_CONDITION_5, each at the index of the
		/// same number.
		/// </summary>
		internal static string[] analogConditions = {
            EventTableResource.ANALOG_CONDITION_0,
            EventTableResource.ANALOG_CONDITION_1,
            EventTableResource.ANALOG_CONDITION_2,
            EventTableResource.ANALOG_CONDITION_3,
            EventTableResource.ANALOG_CONDITION_4,
            EventTableResource.ANALOG_CONDITION_5
        };

		#endregion
    }
}
