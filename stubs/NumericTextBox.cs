// Stand-in for the host application's API: its numeric input box.
using System;
using System.Windows.Forms;

namespace ABB.Robotics.RobotStudio.Stations.Forms
{
    /// <summary>A text box for a number kept within MinValue..MaxValue, with its unit beside it.</summary>
    public class NumericTextBox : UserControl
    {
        private readonly TextBox m_textBox = new TextBox { Dock = DockStyle.Fill, Text = "0" };
        private readonly Label m_unit = new Label { Dock = DockStyle.Right, Width = 30 };
        private BuiltinQuantity m_quantity;
        private double m_value;

        public NumericTextBox()
        {
            double typed;
            m_textBox.TextChanged += (s, e) => { if (double.TryParse(m_textBox.Text, out typed)) SetValue(typed); };
            Controls.Add(m_textBox);
            Controls.Add(m_unit);
        }

        public event EventHandler ValueChanged;

        public ErrorProvider ErrorProviderControl { get; set; }
        public double MinValue { get; set; } = double.MinValue;
        public double MaxValue { get; set; } = double.MaxValue;
        public double StepSize { get; set; }
        public bool UserEdited { get; set; }

        public bool ReadOnly
        {
            get { return m_textBox.ReadOnly; }
            set { m_textBox.ReadOnly = value; }
        }

        public bool ShowLabel
        {
            get { return m_unit.Visible; }
            set { m_unit.Visible = value; }
        }

        public BuiltinQuantity Quantity
        {
            get { return m_quantity; }
            set
            {
                m_quantity = value;
                m_unit.Text = value == BuiltinQuantity.Time ? "s" : "mm";
            }
        }

        public double Value
        {
            get { return m_value; }
            set
            {
                SetValue(value);
                m_textBox.Text = m_value.ToString();
            }
        }

        private void SetValue(double value)
        {
            value = Math.Max(MinValue, Math.Min(MaxValue, value));
            if (value == m_value) return;
            m_value = value;
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
