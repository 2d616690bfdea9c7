/*
 * Checks that the "EventManager" command is enabled only while the active project is a Station,
 * and that running it twice leaves a single Event Manager window.
 */
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Environment;
using Xunit;

namespace EventManager.Tests
{
    public class CommandTests : WindowTest
    {
        [Fact]
        public void CommandIsEnabledForAStationAndOpensOneWindow()
        {
            Initialize();
            CommandBarButton button = CommandBarButton.FromID("EventManager");
            Project.ActiveProject = new Project();
            Assert.False(button.Enabled);
            Project.ActiveProject = Station;
            Assert.True(button.Enabled);

            button.Execute();
            DocumentWindow window = UIEnvironment.Windows["EventManager"];
            Assert.IsType<EventTableManagerUI>(window.Control);
            // Stored so that Dispose closes the window after the test.
            Window = (EventTableManagerUI)window.Control;
            button.Execute();
            Assert.Same(window, UIEnvironment.Windows["EventManager"]);
        }
    }
}
