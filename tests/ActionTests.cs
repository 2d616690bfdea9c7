/*
 * Exercises each action editor through the event table window of the WindowTest base. A test adds
 * an entry holding an action, opens the window and reaches the editor's private controls by field
 * name. It then changes them and calls Apply, which returns an empty string on success or an error
 * message. The assertions check the action object itself and the entry's row, whose column 4 shows
 * the parameter text in these tests. The last test removes station objects between choosing and
 * applying, and expects each editor's message to name the missing object.
 */
using System.Windows.Forms;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;
using Xunit;

namespace EventManager.Tests
{
    public class ActionTests : WindowTest
    {
        [Fact]
        public void ChangeIOActionStoresSignalAsNameAndValue()
        {
            // The signal name goes in Name, as the stub notes; a Value of 1 opens the value combo
            // box at index 1.
            var action = new EventTableActionIO { Controller = Controller, Name = "do1", Value = 1 };
            var entry = AddEntry(action);
            Open(entry);
            var control = ActionControl<IOControl>();
            Assert.Equal(EventTableResource.ACTION_TYPE_CHANGE_IO, control.Title);
            Assert.Equal(1, Get<ComboBox>(control, "comboBoxValue").SelectedIndex);

            Get<ComboBox>(control, "comboBoxSignal").SelectedItem = "do2";
            Get<ComboBox>(control, "comboBoxValue").SelectedIndex = 0;
            Assert.Equal(string.Empty, Apply());
            // Choosing index 0 stores the boxed int 0, and this row shows signal and value in
            // columns 3 and 4.
            Assert.Equal(("do2", (object)0), (action.Name, action.Value));
            Assert.Equal(new[] { "do2", "0" }, new[] { Row(entry)[3], Row(entry)[4] });
        }

        [Fact]
        public void AttachToTheClosestObjectDisablesTheChild()
        {
            var action = new EventTableActionAttach { AttachmentParent = Gripper, AttachmentChild = Part };
            var entry = AddEntry(action);
            Open(entry);
            var control = ActionControl<AttachControl>();
            // Finding the closest object makes the child choice moot, so its combo box is disabled
            // and column 4 shows the closest-object text in place of the child.
            Get<CheckBox>(control, "checkBoxFindNearest").Checked = true;
            Assert.False(Get<ComboBox>(control, "comboBoxChild").Enabled);

            Assert.Equal(string.Empty, Apply());
            Assert.True(action.FindNearest);
            Assert.Equal("Gripper -> " + EventTableResource.FIND_CLOSEST_OBJECT, Row(entry)[4]);
        }

        [Fact]
        public void DetachFromAnyObject()
        {
            var action = new EventTableActionDetach { AttachmentParent = Gripper, AttachmentChild = Part };
            var entry = AddEntry(action);
            Open(entry);
            ComboBox child = Get<ComboBox>(ActionControl<DetachControl>(), "comboBoxChild");
            Assert.Same(Part, child.SelectedItem);

            // Index 0 is the any-object choice; it clears AttachmentChild to null.
            child.SelectedIndex = 0;
            Assert.Equal(string.Empty, Apply());
            Assert.Null(action.AttachmentChild);
            Assert.Equal("Gripper <- " + EventTableResource.ANY_OBJECT, Row(entry)[4]);
        }

        [Fact]
        public void PoseOfTheMechanism()
        {
            var entry = AddEntry(new EventTableActionMechanicalPose { Mechanism = Gripper, ToPoseName = "Open" });
            Open(entry);
            Get<ComboBox>(ActionControl<MechanicalPoseControl>(), "comboBoxPose").SelectedItem = "Closed";
            Assert.Equal(string.Empty, Apply());
            Assert.Equal("Gripper : Closed", Row(entry)[4]);
        }

        [Fact]
        public void MoveStoresObjectAndTarget()
        {
            // Only X is set up front, so Y and Z start at 0; after Apply, X must still be 1
            // although its box was never touched.
            var action = new EventTableActionMove { Object = Part, X = 1 };
            Open(AddEntry(action));
            var control = ActionControl<MoveObjectControl>();
            Assert.Equal(1, Get<NumericTextBox>(control, "numericTextBoxX").Value);

            Get<ComboBox>(control, "comboBoxObject").SelectedItem = Table;
            // In the stub, setting Value raises ValueChanged, so the editor re-checks Finish as it
            // would for typing.
            Get<NumericTextBox>(control, "numericTextBoxY").Value = 2;
            Get<NumericTextBox>(control, "numericTextBoxZ").Value = 3;
            Assert.Equal(string.Empty, Apply());
            Assert.Equal((Table, 1.0, 2.0, 3.0), (action.Object, action.X, action.Y, action.Z));
        }

        [Fact]
        public void ShowHideStoresHide()
        {
            var entry = AddEntry(new EventTableActionShow { Object = Part, ShowObject = true });
            Open(entry);
            Get<RadioButton>(ActionControl<ShowHideObjectControl>(), "radioButtonHide").Checked = true;
            Assert.Equal(string.Empty, Apply());
            Assert.Equal(EventTableResource.HIDE + ": Part", Row(entry)[4]);
        }

        [Fact]
        public void MonitorSwitchesOff()
        {
            var entry = AddEntry(new EventTableActionMonitor { MonitorEnabled = true });
            Open(entry);
            Get<RadioButton>(ActionControl<SimMonitorActionControl>(), "radioButtonOff").Checked = true;
            Assert.Equal(string.Empty, Apply());
            Assert.Equal(EventTableResource.OFF, Row(entry)[4]);
        }

        [Fact]
        public void TimerActionLoadedAfterAnOffOneStaysOn()
        {
            var on = new EventTableActionTimer { TimerEnabled = true };
            Open(AddEntry(new EventTableActionTimer { TimerEnabled = false }, on));
            // Loads a second timer action, which is on, into the editor after it showed the off
            // one; the comment edit gives Apply a change to commit.
            Get<SingleActionEditor>(Window, "singleActionEditor").Action = on;
            EditComment("reloaded");
            Assert.Equal(string.Empty, Apply());
            // Had the first action's off state stayed in the editor, Apply would have switched
            // this action off.
            Assert.True(on.TimerEnabled);
        }

        [Fact]
        public void CameraIsChosenAndShownUntilRemoved()
        {
            var action = new EventTableActionCustom { ActionType = "Camera" };
            // A camera action is a custom action of type "Camera" whose chosen camera sits in the
            // "Camera" attribute.
            action.Attributes["Camera"] = Camera1;
            var entry = AddEntry(action);
            Open(entry);
            Get<ComboBox>(ActionControl<CameraControl>(), "comboBoxCamera").SelectedItem = Camera2;
            Assert.Equal(string.Empty, Apply());
            Assert.Equal(new[] { EventTableResource.ACTION_TYPE_CAMERA, "Camera2" }, new[] { Row(entry)[3], Row(entry)[4] });

            // In the stub, Remove clears the camera's owner, so it no longer reaches the station
            // and the parameter text becomes NOT_IN_STATION.
            Station.Cameras.Remove(Camera2);
            Assert.Equal(EventTableResource.NOT_IN_STATION, EventTableManager.GetActionParameterString(action));
        }

        [Fact]
        public void ObjectsRemovedAfterTheyWereChosenAreNamedOnApply()
        {
            // Each case names an action, the object to delete after it was chosen, and a message
            // template that is filled with that object's name.
            var cases = new (EventTableAction action, GraphicComponent removed, string message)[]
            {
                (new EventTableActionAttach { AttachmentParent = Part, AttachmentChild = Table }, Part, EventTableResource.ATTACH_PARENT_NOT_IN_STN),
                (new EventTableActionAttach { AttachmentParent = Part, AttachmentChild = Table }, Table, EventTableResource.ATTACH_CHILD_NOT_IN_STN),
                (new EventTableActionDetach { AttachmentParent = Part, AttachmentChild = Table }, Part, EventTableResource.DETACH_PARENT_NOT_IN_STN),
                (new EventTableActionDetach { AttachmentParent = Part, AttachmentChild = Table }, Table, EventTableResource.DETACH_CHILD_NOT_IN_STN),
                (new EventTableActionMechanicalPose { Mechanism = Gripper, ToPoseName = "Open" }, Gripper, EventTableResource.MECHANISM_NOT_IN_STN),
                (new EventTableActionMove { Object = Part }, Part, EventTableResource.OBJECT_NOT_IN_STN),
            };
            // All entries go into one table first, so case i is EventTable[i].
            foreach (var c in cases) AddEntry(c.action);
            Open();
            for (int i = 0; i < cases.Length; i++)
            {
                Select(Station.EventTable[i]);
                // The comment edit gives Apply something to commit.
                EditComment("edited");
                Station.GraphicComponents.Remove(cases[i].removed);
                Assert.Equal(string.Format(cases[i].message, cases[i].removed.Name), Apply());
                // The objects are shared by the cases, so each is put back before the next case
                // uses it.
                Station.GraphicComponents.Add(cases[i].removed);
            }
        }
    }
}
