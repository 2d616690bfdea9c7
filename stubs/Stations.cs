// Stand-in for the host application's API: a station and its event table.
using System.Collections.Generic;

namespace ABB.Robotics.RobotStudio.Stations
{
    public class Station : Project
    {
        public Station()
        {
            CollisionSets = new ProjectObjectCollection<CollisionSet>(this);
            EventTable = new ProjectObjectCollection<EventTableEntry>(this);
            GraphicComponents = new ProjectObjectCollection<GraphicComponent>(this);
            Controllers = new ProjectObjectCollection<Controller>(this);
            Cameras = new ProjectObjectCollection<Camera>(this);
        }

        public static Station ActiveStation
        {
            get { return ActiveProject as Station; }
        }

        public ProjectObjectCollection<CollisionSet> CollisionSets { get; }
        public ProjectObjectCollection<EventTableEntry> EventTable { get; }
        public ProjectObjectCollection<GraphicComponent> GraphicComponents { get; }
        public ProjectObjectCollection<Controller> Controllers { get; }
        public ProjectObjectCollection<Camera> Cameras { get; }
    }

    public class CollisionSet : ProjectObject { }

    public class GraphicComponent : ProjectObject { }

    public class Camera : ProjectObject { }

    public class Mechanism : GraphicComponent
    {
        public List<string> Poses { get; } = new List<string>();
    }

    public class Controller : ProjectObject
    {
        /// <summary>The names of the controller's digital signals.</summary>
        public List<string> Signals { get; } = new List<string>();
    }

    public enum EventActivationMode { Always, Off, Simulation }

    public enum CollisionEvent { CollisionStart, CollisionEnd, NearMissStart, NearMissEnd }

    public enum LogicOperator { And, Or }

    public class EventTableEntry : ProjectObject
    {
        private EventTableTrigger m_trigger;

        public EventTableEntry()
        {
            Actions = new ProjectObjectCollection<EventTableAction>(this);
        }

        public EventActivationMode EventActivationMode { get; set; }
        public string Comment { get; set; }
        public ProjectObjectCollection<EventTableAction> Actions { get; }

        public EventTableTrigger EventTableTrigger
        {
            get { return m_trigger; }
            set
            {
                m_trigger = value;
                if (value != null) value.Owner = this;
            }
        }
    }

    public class EventTableTrigger : ProjectObject { }

    public class EventTableTriggerIO : EventTableTrigger
    {
        public Controller Controller { get; set; }
        public string SignalName { get; set; }
        public int SignalValue { get; set; }
    }

    public class EventTableTriggerLogic : EventTableTrigger
    {
        public Controller Controller { get; set; }
        public string Signal1 { get; set; }
        public LogicOperator Operator { get; set; }
        public string Signal2 { get; set; }
    }

    public class EventTableTriggerCollision : EventTableTrigger
    {
        public CollisionSet CollisionSet { get; set; }
        public CollisionEvent CollisionEventType { get; set; }
    }

    public class EventTableTriggerCustom : EventTableTrigger
    {
        public string TriggerType { get; set; }
        public Dictionary<string, object> Attributes { get; } = new Dictionary<string, object>();
    }

    public class EventTableAction : ProjectObject { }

    /// <summary>Sets a signal of Controller; Name is the signal's name.</summary>
    public class EventTableActionIO : EventTableAction
    {
        public Controller Controller { get; set; }
        public object Value { get; set; }
    }

    public class EventTableActionAttach : EventTableAction
    {
        public GraphicComponent AttachmentParent { get; set; }
        public GraphicComponent AttachmentChild { get; set; }
        public bool FindNearest { get; set; }
    }

    public class EventTableActionDetach : EventTableAction
    {
        public GraphicComponent AttachmentParent { get; set; }
        public GraphicComponent AttachmentChild { get; set; }
    }

    public class EventTableActionMonitor : EventTableAction
    {
        public bool MonitorEnabled { get; set; }
    }

    public class EventTableActionTimer : EventTableAction
    {
        public bool TimerEnabled { get; set; }
    }

    public class EventTableActionMechanicalPose : EventTableAction
    {
        public Mechanism Mechanism { get; set; }
        public string ToPoseName { get; set; }
    }

    /// <summary>Moves Object to the target position X, Y, Z.</summary>
    public class EventTableActionMove : EventTableAction
    {
        public GraphicComponent Object { get; set; }
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
    }

    public class EventTableActionShow : EventTableAction
    {
        public GraphicComponent Object { get; set; }
        public bool ShowObject { get; set; }
    }

    public class EventTableActionVstaMacro : EventTableAction
    {
        public string MacroName { get; set; }
    }

    public class EventTableActionCustom : EventTableAction
    {
        public string ActionType { get; set; }
        public Dictionary<string, object> Attributes { get; } = new Dictionary<string, object>();
    }
}
