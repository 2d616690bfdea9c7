/*
 * Three named modes, valued 0 to 2 in declaration order.
 */
using ABB.Robotics.RobotStudio.Environment;

namespace EventManager
{
    enum MechanismListFillType
    {
        NoOptions,
        ActiveMechanism,
        SelectMechanism,
    }
}
