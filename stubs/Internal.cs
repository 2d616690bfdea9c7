// Stand-in for the host application's API: its internal exception and theme helpers.
using System;
using System.Drawing;

namespace ABBInternal.GUISupport
{
    public class CommonException : Exception
    {
        public CommonException(string message) : base(message) { }

        public CommonException(string message, string parameter) : base(message)
        {
            Parameter = parameter;
        }

        public string Parameter { get; }
    }
}

namespace ABBInternal.StudioAppFramework
{
    public static class ThemeColors
    {
        public static Brush TextBrush { get; } = Brushes.Black;
        public static Pen BorderPen { get; } = Pens.Gray;
    }
}
