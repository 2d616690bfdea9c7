/*
 * Shared editor contract: a title, whether finalizing is allowed, and an event reporting changes.
 */
using System;

namespace EventManager
{
    interface IEventTableControl
    {
        event EventHandler<EventTableFinalizeButtonEventArgs> SetFinalizeButtonEnabled;
        bool AllowFinalizeButtonEnabled
        {
            get;
        }

        string Title
        {
            get;
        }
    }
}
