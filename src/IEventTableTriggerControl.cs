/*
 * Contract for editors of one event table trigger, exchanged through Trigger.
 */
using ABB.Robotics.RobotStudio.Stations;

namespace EventManager
{
    interface IEventTableTriggerControl : IEventTableControl
    {
        EventTableTrigger Trigger
        {
            get;
            set;
        }
    }
}
