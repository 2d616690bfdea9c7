/*
 * Contract for editors of one event table action, exchanged through Action.
 */
using System;
using ABB.Robotics.RobotStudio.Stations;

namespace EventManager
{
    interface IEventTableActionControl : IEventTableControl
    {
        EventTableAction Action
        {
            get;
            set;
        }
    }
}
