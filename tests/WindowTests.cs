/*
 * Checks an entry's row in the event list, when Apply becomes enabled and what it stores, the
 * errors Apply shows for things removed from the station, and the notice shown for a VSTA macro
 * action.
 */
using System.Windows.Forms;
using ABB.Robotics.RobotStudio.Stations;
using Xunit;

namespace EventManager.Tests
{
    public class WindowTests : WindowTest
    {
        [Fact]
        public void ListShowsEveryEntryWithItsActions()
        {
            var entry = AddEntry(new EventTableActionMonitor { MonitorEnabled = true },
                new EventTableActionAttach { AttachmentParent = Part, AttachmentChild = Table });
            entry.EventActivationMode = EventActivationMode.Simulation;
            entry.Comment = "pick";
            // Part is removed after the entry is built, so the attach action refers to a component
            // outside the station, and the fifth column shows NOT_IN_STATION.
            Station.GraphicComponents.Remove(Part);
            Open();

            Assert.Equal(new[] { EventTableResource.ACTIVATION_TYPE_SIMULATION, EventTableResource.TRIGGER_TYPE_IO,
                EventTableResource.ACTION_TYPE_TCP_TRACE + "; " + EventTableResource.ACTION_TYPE_ATTACH,
                EventTableResource.ACTION_TYPE_TCP_TRACE + "; " + EventTableResource.ACTION_TYPE_ATTACH,
                EventTableResource.ON + "; " + EventTableResource.NOT_IN_STATION, "pick" }, Row(entry));
        }

        [Fact]
        public void ApplyIsEnabledByAValidEditAndStoresIt()
        {
            var action = new EventTableActionShow { Object = Part, ShowObject = true };
            var entry = AddEntry(action);
            Open(entry);
            Assert.Equal(string.Format(EventTableResource.TRIGGER_EXT, EventTableResource.TRIGGER_TYPE_IO), Get<string>(TriggerEditor, "m_titleText"));
            Assert.False(ApplyEnabled);

            EditComment("edited");
            Assert.True(ApplyEnabled);
            ComboBox objects = Get<ComboBox>(ActionControl<ShowHideObjectControl>(), "comboBoxObject");
            // Clearing the shown object is an invalid edit, so Apply turns off again even though
            // the comment was changed.
            objects.SelectedIndex = -1;
            Assert.False(ApplyEnabled);
            objects.SelectedItem = Table;
            Assert.True(ApplyEnabled);

            Assert.Equal(string.Empty, Apply());
            Assert.Equal(("edited", Table), (entry.Comment, action.Object));
            Assert.Equal("edited", Row(entry)[5]);
            // A successful Apply leaves nothing pending, so Apply is disabled again.
            Assert.False(ApplyEnabled);
        }

        [Fact]
        public void ApplyShowsWhatIsNoLongerInTheStation()
        {
            var removed = AddEntry();
            var collision = AddEntry(new EventTableTriggerCollision { CollisionSet = Set1 });
            Open(removed);
            EditComment("edited");
            // The entry is removed after the edit and before Apply, so Apply finds the edited
            // entry gone.
            Station.EventTable.Remove(removed);
            Assert.Equal(EventTableResource.ENTRY_NOT_IN_STN, Apply());

            Select(collision);
            EditComment("edited");
            // The collision set is removed in the same way, and the message names it by its Name.
            Station.CollisionSets.Remove(Set1);
            Assert.Equal(string.Format(EventTableResource.COLLISION_SET_NOT_IN_STN, "Set1"), Apply());
        }

        [Fact]
        public void VstaMacroEntryShowsTheNoticeAndAppliesItsComment()
        {
            var entry = AddEntry(new EventTableActionVstaMacro { MacroName = "Reset" });
            Open(entry);
            // The action editor shows only a notice for this action type, but the comment can
            // still be applied.
            Assert.Equal("VSTA no longer supported!", ActionControl<UserControl>().Controls[0].Text);

            EditComment("kept");
            Assert.Equal(string.Empty, Apply());
            Assert.Equal("kept", entry.Comment);
        }
    }
}
