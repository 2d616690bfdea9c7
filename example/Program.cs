/*
 * Builds an in-memory station with two collision sets, a controller with three signals, a gripper
 * mechanism with two poses, two more graphic components and a camera. It then adds three event
 * entries to the station: one with an I/O trigger, one with a collision trigger and one with a
 * custom trigger. The station becomes the active project before the add-in is initialized and its
 * command is run. The form that holds the "EventManager" window then runs the message loop.
 */
using System;
using System.Windows.Forms;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.RobotStudio.Stations;
using EventManager;

namespace Example
{
    /// <summary>
    /// The host's part: builds a small station with an event table, makes it the active project,
    /// loads the add-in, runs its "EventManager" command and runs the message loop until the
    /// window is closed.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Windows Forms needs the UI thread to be in a single-threaded apartment.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            var station = new Station { Name = "Station" };
            var fence = new CollisionSet { Name = "Gripper-Fence" };
            station.CollisionSets.Add(fence);
            station.CollisionSets.Add(new CollisionSet { Name = "Part-Table" });
            var controller = new Controller { Name = "Controller1" };
            controller.Signals.AddRange(new[] { "diPartInPlace", "doGripperClose", "doConveyorOn" });
            station.Controllers.Add(controller);
            var gripper = new Mechanism { Name = "Gripper" };
            gripper.Poses.AddRange(new[] { "Open", "Closed" });
            var part = new GraphicComponent { Name = "Part" };
            station.GraphicComponents.Add(gripper);
            station.GraphicComponents.Add(part);
            station.GraphicComponents.Add(new GraphicComponent { Name = "Table" });
            station.Cameras.Add(new Camera { Name = "Overview" });

            // Fires when signal doGripperClose of Controller1 takes the value 1, and attaches Part
            // to Gripper.
            var pick = new EventTableEntry { Comment = "Pick the part",
                EventTableTrigger = new EventTableTriggerIO { Controller = controller, SignalName = "doGripperClose", SignalValue = 1 } };
            pick.Actions.Add(new EventTableActionAttach { AttachmentParent = gripper, AttachmentChild = part });
            station.EventTable.Add(pick);
            // Active only in simulation mode: when a near miss starts in the Gripper-Fence set,
            // Part is hidden.
            var warn = new EventTableEntry { EventActivationMode = EventActivationMode.Simulation,
                EventTableTrigger = new EventTableTriggerCollision { CollisionSet = fence, CollisionEventType = CollisionEvent.NearMissStart } };
            warn.Actions.Add(new EventTableActionShow { Object = part, ShowObject = false });
            station.EventTable.Add(warn);
            // A custom trigger of type "Timer" whose "Time" attribute is set to 2.0 on the next
            // line; its two actions are a timer action and a macro action.
            var timed = new EventTableEntry { Comment = "Legacy macro", EventTableTrigger = new EventTableTriggerCustom { TriggerType = "Timer" } };
            ((EventTableTriggerCustom)timed.EventTableTrigger).Attributes["Time"] = 2.0;
            timed.Actions.Add(new EventTableActionTimer { TimerEnabled = true });
            timed.Actions.Add(new EventTableActionVstaMacro { MacroName = "ResetCell" });
            station.EventTable.Add(timed);
            Project.ActiveProject = station;

            EventTableManager.Initialize();
            // After the command has run, the window registered as "EventManager" is looked up;
            // FindForm gives the form that hosts its control, and Application.Run returns when
            // that form closes.
            CommandBarButton.FromID("EventManager").Execute();
            Application.Run(UIEnvironment.Windows["EventManager"].Control.FindForm());
        }
    }
}
