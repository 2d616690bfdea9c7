/*
 * Drives the new-event dialog through WindowTest.NewEvent for several trigger and action type
 * pairs, then checks the single resulting entry and its row in the event list.
 */
using System.Linq;
using System.Windows.Forms;
using ABB.Robotics.RobotStudio.Stations;
using Xunit;

namespace EventManager.Tests
{
    public class NewEventTests : WindowTest
    {
        /// <summary>Chooses the last item of every list of the control.</summary>
        private static void ChooseLast(Control control)
        {
            // Index Count - 1 picks the last item; an empty list gets -1, which clears its
            // selection.
            foreach (ComboBox comboBox in control.Controls.OfType<ComboBox>()) comboBox.SelectedIndex = comboBox.Items.Count - 1;
        }

        [Theory]
        [InlineData(0, 0)]
        [InlineData(1, 0)]
        [InlineData(2, 8)]
        [InlineData(3, 1)]
        [InlineData(0, 2)]
        [InlineData(0, 3)]
        [InlineData(0, 4)]
        [InlineData(0, 5)]
        [InlineData(0, 6)]
        [InlineData(0, 7)]
        public void NewEventIsAddedAndListed(int triggerType, int actionType)
        {
            Open();
            Assert.True(NewEvent(triggerType, actionType, ChooseLast));

            EventTableEntry entry = Station.EventTable.Single();
            string[] row = Row(entry);
            Assert.Equal(EventTableManager.triggerTypes[triggerType], row[1]);
            // Action type 8 is expected to leave the actions column empty rather than show a name
            // from actionTypes.
            Assert.Equal(actionType == 8 ? string.Empty : EventTableManager.actionTypes[actionType], row[2]);
            Assert.DoesNotContain(EventTableResource.NOT_IN_STATION, row[4]);
        }

        [Fact]
        public void FinishStaysDisabledUntilACollisionSetIsChosen()
        {
            Open();
            // Choosing nothing leaves the collision set unset, so Finish must stay disabled and no
            // entry may be added.
            Assert.False(NewEvent(2, 8, control => { }));
            Assert.Empty(Station.EventTable);
        }
    }
}
