/*
 * Opens the window on one entry and edits its trigger through the trigger control's private combo
 * boxes or time box. Each test then checks what Apply reports and what it stores, for IO, logic,
 * collision and timer triggers and for a removed controller. An empty error label after Apply
 * means the edit was accepted.
 */
using System.Windows.Forms;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;
using Xunit;

namespace EventManager.Tests
{
    public class TriggerTests : WindowTest
    {
        [Fact]
        public void IOTriggerShowsAndStoresSignalAndValue()
        {
            var trigger = new EventTableTriggerIO { Controller = Controller, SignalName = "do1", SignalValue = 1 };
            Open(AddEntry(trigger));
            var control = TriggerControl<IOControl>();
            ComboBox signal = Get<ComboBox>(control, "comboBoxSignal"), value = Get<ComboBox>(control, "comboBoxValue");
            // Comparing tuples checks the signal name and the value index in one assertion.
            Assert.Equal(("do1", 1), (signal.SelectedItem, value.SelectedIndex));

            signal.SelectedItem = "do2";
            value.SelectedIndex = 0;
            Assert.Equal(string.Empty, Apply());
            Assert.Equal(("do2", 0), (trigger.SignalName, trigger.SignalValue));
        }

        [Fact]
        public void LogicTriggerShowsAndStoresSignalsAndOperator()
        {
            var trigger = new EventTableTriggerLogic { Controller = Controller, Signal1 = "di1", Operator = LogicOperator.Or, Signal2 = "do1" };
            Open(AddEntry(trigger));
            var control = TriggerControl<ConnectionControl>();
            Assert.Equal(LogicOperator.Or, Get<ComboBox>(control, "comboBoxOperator").SelectedItem);

            Get<ComboBox>(control, "comboBoxSignal1").SelectedItem = "do1";
            Get<ComboBox>(control, "comboBoxOperator").SelectedItem = LogicOperator.And;
            Get<ComboBox>(control, "comboBoxSignal2").SelectedItem = "do2";
            Assert.Equal(string.Empty, Apply());
            Assert.Equal(("do1", LogicOperator.And, "do2"), (trigger.Signal1, trigger.Operator, trigger.Signal2));
        }

        [Fact]
        public void RemovedControllerIsNamedOnApply()
        {
            Open(AddEntry());
            // The value is changed before the controller is removed, so the window has an edit to
            // apply when the controller goes away.
            Get<ComboBox>(TriggerControl<IOControl>(), "comboBoxValue").SelectedIndex = 1;
            Station.Controllers.Remove(Controller);
            // The message names the controller by its Name, "IRC5" as set in WindowTest.
            Assert.Equal(string.Format(EventTableResource.CTRL_NOT_IN_STATION, "IRC5"), Apply());
        }

        [Fact]
        public void CollisionTypeReloadsAsTheChosenLabel()
        {
            var trigger = new EventTableTriggerCollision { CollisionSet = Set1 };
            var entry = AddEntry(trigger);
            Open(entry);
            var events = new[] { CollisionEvent.CollisionStart, CollisionEvent.CollisionEnd, CollisionEvent.NearMissStart, CollisionEvent.NearMissEnd };
            // Going downward from 3 means each pass picks an index that differs from the one
            // stored and reloaded by the pass before it.
            for (int index = 3; index >= 0; index--)
            {
                Get<ComboBox>(TriggerControl<CollisionTrigControl>(), "comboBoxCollisionType").SelectedIndex = index;
                Assert.Equal(string.Empty, Apply());
                Assert.Equal(events[index], trigger.CollisionEventType);
                // Selecting the entry again reloads the trigger control, so the index read next
                // comes from the stored collision event and not from the old combo box.
                Select(entry);
                Assert.Equal(index, Get<ComboBox>(TriggerControl<CollisionTrigControl>(), "comboBoxCollisionType").SelectedIndex);
            }
        }

        [Fact]
        public void TimerTriggerKeepsTheLastAppliedTime()
        {
            var trigger = new EventTableTriggerCustom { TriggerType = "Timer" };
            trigger.Attributes["Time"] = 2.0;
            Open(AddEntry(trigger));
            NumericTextBox time = Get<NumericTextBox>(TriggerControl<TimerControl>(), "numericTextBoxTime");
            Assert.Equal(2.0, time.Value);

            time.Value = 5;
            Assert.Equal(string.Empty, Apply());
            // A second Apply with a new time must overwrite the first, so the stored attribute has
            // to be 7, not 5.
            time.Value = 7;
            Assert.Equal(string.Empty, Apply());
            Assert.Equal(7.0, trigger.Attributes["Time"]);
        }
    }
}
