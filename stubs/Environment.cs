// Stand-in for the host application's API: its windows, theme and command buttons.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ABB.Robotics.RobotStudio.Environment
{
    public static class UIEnvironment
    {
        public static DocumentWindowCollection Windows { get; } = new DocumentWindowCollection();
        public static VisualStyle VisualStyle { get; } = new VisualStyle();
    }

    public class DocumentWindowCollection
    {
        private readonly List<DocumentWindow> m_windows = new List<DocumentWindow>();

        /// <summary>The open window with this id, or null.</summary>
        public DocumentWindow this[string id]
        {
            get { return m_windows.Find(w => w.Id == id); }
        }

        /// <summary>Shows the window's control in a Form; closing the Form removes the window.</summary>
        public void Add(DocumentWindow window)
        {
            m_windows.Add(window);
            var form = new Form { Text = window.Caption, ClientSize = window.Control.Size };
            window.Control.Dock = DockStyle.Fill;
            form.Controls.Add(window.Control);
            form.FormClosed += (s, e) => m_windows.Remove(window);
            form.Show();
        }
    }

    public enum ThemeColor { RibbonTabTextColor }

    public class VisualStyle
    {
        public Color GetThemeColor(ThemeColor color)
        {
            return Color.LightSteelBlue;
        }
    }

    public class DocumentWindow
    {
        public DocumentWindow(string id, Control control, string caption)
        {
            Id = id;
            Control = control;
            Caption = caption;
        }

        public string Id { get; }
        public Control Control { get; }
        public string Caption { get; }
        public bool DefaultTabVisibility { get; set; }

        /// <summary>This stand-in has no ribbon tabs, so the window is always shown.</summary>
        public void SetTabVisibility(string tab, bool visible) { }
    }

    public class UpdateCommandUIEventArgs : EventArgs
    {
        public bool Enabled { get; set; }
    }

    public class ExecuteCommandEventArgs : EventArgs { }

    public class CommandBarButton
    {
        private static readonly Dictionary<string, CommandBarButton> s_buttons = new Dictionary<string, CommandBarButton>();

        public static CommandBarButton FromID(string id)
        {
            CommandBarButton button;
            if (!s_buttons.TryGetValue(id, out button))
            {
                s_buttons[id] = button = new CommandBarButton();
            }
            return button;
        }

        public event EventHandler<UpdateCommandUIEventArgs> UpdateCommandUI;
        public event EventHandler<ExecuteCommandEventArgs> ExecuteCommand;

        /// <summary>Asks the UpdateCommandUI handlers, as the host does before it draws the button.</summary>
        public bool Enabled
        {
            get
            {
                var args = new UpdateCommandUIEventArgs();
                UpdateCommandUI?.Invoke(this, args);
                return args.Enabled;
            }
        }

        /// <summary>What the host does when the user clicks the button.</summary>
        public void Execute()
        {
            ExecuteCommand?.Invoke(this, new ExecuteCommandEventArgs());
        }
    }
}
