// Stand-in for the XCoders spinner control that NGCompositeControls was built against, which no
// package registry serves. It holds only the members the library calls: a value kept within a
// range, stepped up and down by two buttons, and a ValueChanged event.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace XCodersSpinnerControl
{
    /// <summary>
    /// Shows a number with one button that steps it up and one that steps it down by
    /// IncrememtAmount.
    /// </summary>
    public class Spinner : UserControl
    {
        public delegate void ValueChangedDelegate(object sender, double Value);

        /// <summary>
        /// Raised with the new value whenever Value changes.
        /// </summary>
        public event ValueChangedDelegate ValueChanged;

        private double _Value;
        private TextBlock _ValueDisplay = new TextBlock();

        public double LowerRange { get; set; } = double.MinValue;
        public double UpperRange { get; set; } = double.MaxValue;
        public double IncrememtAmount { get; set; } = 1;

        public Spinner()
        {
            RepeatButton btnUp = new RepeatButton();
            btnUp.Content = "+";
            btnUp.Click += (sender, e) => this.Value = this.Value + this.IncrememtAmount;
            RepeatButton btnDown = new RepeatButton();
            btnDown.Content = "-";
            btnDown.Click += (sender, e) => this.Value = this.Value - this.IncrememtAmount;

            _ValueDisplay.MinWidth = 40;
            _ValueDisplay.VerticalAlignment = VerticalAlignment.Center;
            _ValueDisplay.Text = _Value.ToString();

            StackPanel spLayout = new StackPanel();
            spLayout.Orientation = Orientation.Horizontal;
            spLayout.Children.Add(_ValueDisplay);
            spLayout.Children.Add(btnUp);
            spLayout.Children.Add(btnDown);
            this.Content = spLayout;
        }

        /// <summary>
        /// A value set outside LowerRange and UpperRange is moved to the nearer bound.
        /// </summary>
        public double Value
        {
            get { return _Value; }
            set
            {
                double newValue = System.Math.Max(LowerRange, System.Math.Min(UpperRange, value));
                if (newValue == _Value)
                {
                    return;
                }
                _Value = newValue;
                _ValueDisplay.Text = _Value.ToString();
                if (ValueChanged != null)
                {
                    ValueChanged(this, _Value);
                }
            }
        }
    }
}
