/*
 * Panel holding a signal value, reporting edits via PanelChanged and validity via IsValid.
 */
using System;

namespace EventManager
{
    public interface ISignalPanel
    {
        object Value
        {
            get;
            set;
        }
        void SetActionMode();
        event EventHandler PanelChanged;
        bool IsValid { get;}
    }
}
