/*
 * Each test instance builds a small station, makes it the active project and opens the Event
 * Manager window through the host's command. The helpers reach the window's private fields by
 * reflection through Get to select, click and read them, so they depend on the field names of the
 * UI classes. Dispose closes the window and clears the active project. Parallel test runs are
 * switched off for the assembly because the tests share the active project, the open forms and the
 * idle event.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.RobotStudio.Stations;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EventManager.Tests
{
    /// <summary>
    /// A small active station, and the Event Manager window opened over it through the host's
    /// "EventManager" command as the start opens it; the window is closed after each test.
    /// </summary>
    public abstract class WindowTest : IDisposable
    {
        /// <summary>
        /// Static so EventTableManager.Initialize runs once per test process, however many test
        /// instances call Initialize.
        /// </summary>
        private static bool s_initialized;
        protected readonly Station Station = new Station { Name = "Station" };
        protected readonly Controller Controller = new Controller { Name = "IRC5" };
        protected readonly Mechanism Gripper = new Mechanism { Name = "Gripper" };
        protected readonly GraphicComponent Part = new GraphicComponent { Name = "Part" };
        protected readonly GraphicComponent Table = new GraphicComponent { Name = "Table" };
        protected readonly CollisionSet Set1 = new CollisionSet { Name = "Set1" };
        protected readonly Camera Camera1 = new Camera { Name = "Camera1" };
        protected readonly Camera Camera2 = new Camera { Name = "Camera2" };
        internal EventTableManagerUI Window;

        protected WindowTest()
        {
            // These signal names are the ones the trigger tests choose between.
            Controller.Signals.AddRange(new[] { "di1", "do1", "do2" });
            Gripper.Poses.AddRange(new[] { "Open", "Closed" });
            Station.Controllers.Add(Controller);
            Station.GraphicComponents.Add(Gripper);
            Station.GraphicComponents.Add(Part);
            Station.GraphicComponents.Add(Table);
            Station.CollisionSets.Add(Set1);
            // Set2 is kept only in the station, which gives the collision set lists a second
            // choice.
            Station.CollisionSets.Add(new CollisionSet { Name = "Set2" });
            Station.Cameras.Add(Camera1);
            Station.Cameras.Add(Camera2);
            // Each test starts with this station active; Dispose sets the active project back to
            // null.
            Project.ActiveProject = Station;
        }

        protected EventTableEntry AddEntry(EventTableTrigger trigger, params EventTableAction[] actions)
        {
            var entry = new EventTableEntry { EventTableTrigger = trigger };
            foreach (EventTableAction action in actions) entry.Actions.Add(action);
            Station.EventTable.Add(entry);
            return entry;
        }

        protected EventTableEntry AddEntry(params EventTableAction[] actions)
        {
            // The default trigger is an IO trigger on di1 of the fixture's controller.
            return AddEntry(new EventTableTriggerIO { Controller = Controller, SignalName = "di1" }, actions);
        }

        protected static void Initialize()
        {
            if (s_initialized) return;
            EventTableManager.Initialize();
            s_initialized = true;
        }

        /// <summary>Opens the window from the command and selects the entry, if one is given.</summary>
        protected void Open(EventTableEntry entry = null)
        {
            Initialize();
            CommandBarButton.FromID("EventManager").Execute();
            Window = (EventTableManagerUI)UIEnvironment.Windows["EventManager"].Control;
            if (entry != null) Select(entry);
        }

        protected void Select(EventTableEntry entry)
        {
            ListView list = Get<ListView>(Window, "listViewEvents");
            list.SelectedItems.Clear();
            // Clearing first leaves only this entry selected; Single throws if the entry has no
            // row or more than one.
            list.Items.Cast<ListViewItem>().Single(item => item.Tag == entry).Selected = true;
        }

        protected string[] Row(EventTableEntry entry)
        {
            ListViewItem row = Get<ListView>(Window, "listViewEvents").Items.Cast<ListViewItem>().Single(item => item.Tag == entry);
            return row.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(cell => cell.Text).ToArray();
        }

        internal TriggerEditor TriggerEditor => Get<TriggerEditor>(Window, "triggerEditor");

        /// <summary>
        /// Casting through object lets T be any type; the trigger control is taken as the first
        /// child of panelTrigger.
        /// </summary>
        internal T TriggerControl<T>() => (T)(object)Get<Panel>(TriggerEditor, "panelTrigger").Controls[0];

        internal T ActionControl<T>() => (T)(object)Get<SingleActionEditor>(Window, "singleActionEditor").Controls[0];

        protected bool ApplyEnabled => Get<Button>(Window, "buttonApply").Enabled;

        protected void EditComment(string comment) => Get<TextBox>(TriggerEditor, "textBoxComments").Text = comment;

        /// <summary>Clicks Apply and returns the error text the window shows.</summary>
        protected string Apply()
        {
            Get<Button>(Window, "buttonApply").PerformClick();
            return Get<Label>(Window, "labelError").Text;
        }

        /// <summary>
        /// Opens the new-event dialog from the window, chooses the trigger and action types, lets
        /// choose fill in the shown controls and clicks Finish when it is enabled. Returns whether
        /// it was.
        /// </summary>
        protected bool NewEvent(int triggerType, int actionType, Action<Control> choose)
        {
            bool finished = false;
            Exception failure = null;
            EventHandler drive = null;
            // PerformClick on the new-event button is expected to come back only after the dialog
            // closes, so the dialog is filled in from an Application.Idle handler instead.
            drive = (sender, e) =>
            {
                // Unsubscribing first limits the handler to a single run, even if more idle events
                // arrive.
                Application.Idle -= drive;
                NewEventDialog dialog = Application.OpenForms.OfType<NewEventDialog>().Single();
                try
                {
                    Get<ComboBox>(dialog, "comboBoxTriggerType").SelectedIndex = triggerType;
                    Get<ComboBox>(dialog, "comboBoxActionType").SelectedIndex = actionType;
                    foreach (string panel in new[] { "panelTrigger", "panelAction" })
                    {
                        foreach (Control control in Get<Panel>(dialog, panel).Controls) choose(control);
                    }
                    Button finish = Get<Button>(dialog, "buttonFinish");
                    finished = finish.Enabled;
                    if (finished) finish.PerformClick();
                }
                catch (Exception ex)
                {
                    // Exceptions are kept and rethrown after the click returns, so an assertion or
                    // lookup failure reaches the test instead of the dialog's message loop.
                    failure = ex;
                }
                // Closes the dialog when Finish was disabled or did not close it, so the button
                // click can return.
                if (dialog.Visible) dialog.Close();
            };
            Application.Idle += drive;
            Get<Button>(Window, "buttonNewEvent").PerformClick();
            if (failure != null) throw failure;
            return finished;
        }

        internal static T Get<T>(object owner, string field)
        {
            // GetField on the runtime type finds only private instance fields declared by that
            // type; a wrong name gives null and then a NullReferenceException.
            return (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public void Dispose()
        {
            // Closing the form that hosts the window lets the next test's Open create a new one.
            Window?.FindForm()?.Close();
            Project.ActiveProject = null;
        }
    }
}
