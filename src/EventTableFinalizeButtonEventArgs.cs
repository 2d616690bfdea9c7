/*
 * Carries a fixed IsValid flag that tells the host whether the finalize button may be enabled,
 * plus an IsDirty flag that receivers may set.
 */
using System;

namespace EventManager
{
    public class EventTableFinalizeButtonEventArgs : EventArgs
    {
        #region Constructor
        public EventTableFinalizeButtonEventArgs(bool valid)
        {
            m_isValid = valid;
        }
        #endregion

        #region bool IsValid
        public bool IsValid
        {
            get { return m_isValid; }
        }

        private bool m_isValid;
        #endregion

        #region bool IsDirty
        /// <summary>
        /// Starts false; the constructor leaves it unset.
        /// </summary>
        public bool IsDirty
        {
            get { return m_isDirty; }
            set { m_isDirty = value; }
        }

        private bool m_isDirty;
        #endregion
    }
}
