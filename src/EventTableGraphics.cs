/*
 * Paints a 24-pixel title strip across the top of a surface in a theme color, with bold title text
 * and a border line under it.
 */
using System.Drawing;
using ABB.Robotics.RobotStudio.Environment;
using ABBInternal.StudioAppFramework;

namespace EventManager
{
    internal static class EventTableGraphics
    {
        internal static void DrawTopTextBox(Graphics g, string topText, StringFormat stringFormat, int width)
        {
            const int textBoxHeight = 24;

            Rectangle textBoxRectangle = new Rectangle(0, 0, width, textBoxHeight);
            SolidBrush topTextBoxBrush = new SolidBrush(UIEnvironment.VisualStyle.GetThemeColor(ThemeColor.RibbonTabTextColor));
            g.FillRectangle(topTextBoxBrush, textBoxRectangle);

            Font textFont = new Font("Arial", 14, FontStyle.Bold);
            g.DrawString(topText, textFont, ThemeColors.TextBrush, textBoxRectangle, stringFormat);
            g.DrawLine(ThemeColors.BorderPen, 0, textBoxHeight, width, textBoxHeight);
            // Only the brush and font created here are disposed; the theme brush and pen come from
            // ThemeColors.
            topTextBoxBrush.Dispose();
            textFont.Dispose();
        }
    }
}
