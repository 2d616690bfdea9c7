using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using ABB.Robotics.RobotStudio;
using ABBInternal.GUISupport;

namespace EventManager
{
    /// <summary>
    /// The shared part of the trigger and action editor controls: raises SetFinalizeButtonEnabled
    /// on every change, lays out labelled inputs in rows and checks objects against the active
    /// station.
    /// </summary>
    internal abstract class EventTableControl : UserControl, IEventTableControl
    {
        private bool m_createMode;

        public event EventHandler<EventTableFinalizeButtonEventArgs> SetFinalizeButtonEnabled;

        public abstract bool AllowFinalizeButtonEnabled { get; }

        public abstract string Title { get; }

        protected void CheckFinalize(object sender, EventArgs e)
        {
            SetFinalizeButtonEnabled?.Invoke(this, new EventTableFinalizeButtonEventArgs(AllowFinalizeButtonEnabled));
        }

        /// <summary>Adds a label and, beside it, the input in the given row.</summary>
        protected T AddRow<T>(string text, int row, T input) where T : Control
        {
            Controls.Add(new Label { Text = text, Location = new Point(3, 6 + 27 * row), Size = new Size(95, 15) });
            input.Location = new Point(100, 3 + 27 * row);
            input.Size = new Size(180, 21);
            Controls.Add(input);
            return input;
        }

        /// <summary>
        /// Adds a drop-down list of items. A change runs selectionChanged first, then reports the
        /// finalize state.
        /// </summary>
        protected ComboBox AddComboBox(string text, int row, IEnumerable items, EventHandler selectionChanged = null)
        {
            ComboBox comboBox = AddRow(text, row, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList });
            Fill(comboBox, items);
            if (selectionChanged != null) comboBox.SelectedIndexChanged += selectionChanged;
            comboBox.SelectedIndexChanged += CheckFinalize;
            return comboBox;
        }

        protected RadioButton AddRadioButton(string text, int row, int x)
        {
            var radioButton = new RadioButton { Text = text, Location = new Point(x, 3 + 27 * row), Size = new Size(85, 21) };
            radioButton.CheckedChanged += CheckFinalize;
            Controls.Add(radioButton);
            return radioButton;
        }

        protected static void Fill(ComboBox comboBox, IEnumerable items)
        {
            comboBox.Items.Clear();
            if (items == null) return;
            foreach (object item in items) comboBox.Items.Add(item);
        }

        /// <summary>
        /// The loaded object, or a new one when nothing was loaded (create mode). A loaded object
        /// that is no longer in the active project is refused with the given message.
        /// </summary>
        protected T Loaded<T>(ref T loaded, string message) where T : ProjectObject, new()
        {
            if (loaded == null)
            {
                m_createMode = true;
                loaded = new T();
            }
            else if (!m_createMode && !EventTableManager.IsValid(loaded))
            {
                throw new CommonException(message);
            }
            return loaded;
        }

        /// <summary>
        /// The chosen object. One that is not in the active station is refused with the given
        /// message and its name as Parameter.
        /// </summary>
        protected static T InStation<T>(object chosen, string message) where T : ProjectObject
        {
            var projectObject = chosen as T;
            if (!EventTableManager.IsValid(projectObject))
            {
                throw new CommonException(message, projectObject != null ? projectObject.ToString() : EventTableResource.UNKNOWN);
            }
            return projectObject;
        }
    }
}
