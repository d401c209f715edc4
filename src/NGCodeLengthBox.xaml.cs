/*
 * Lets the user choose how a code length is restricted through comLengthOptions: none (index 0), a
 * min–max range (1), one exact length (2) or two exact lengths (3). The values are held in two
 * NGRangeBox spinners hosted in spLenght1 and spLenght2. The host attaches both boxes with
 * SetLength1Control(control, 0) and (control, 1), then calls SetSelection, which infers the mode
 * from their values, records the original spinner bounds and marks the selection as set. From then
 * on, changing the mode restores those bounds and loads fresh values, while each spinner's
 * ValueChanged handler narrows the other's bounds to keep the mode's ordering. The " ^" caret on
 * the label tracks whether both parameters still hold their defaults.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace NGCompositeControls
{
    // +==========================================================================+
    // |  NGCodeLengthBox.xaml.cs
    // |
    // |  Description : This is a custom control to represent a "parameter without predefined range min / max" 
    // |                and "the one with" in a single convenient control. 
    // |
    // +==========================================================================+    
    public partial class NGCodeLengthBox : UserControl
    {
        #region Member variables
        
        /// <summary>
        /// -1 means the bounds are not yet captured. SetSelection copies the first spinner's bounds
        /// here once, and ResetBoundaries restores them to both spinners.
        /// </summary>
        private double _Min = -1;
        private double _Max = -1;
        /// <summary>
        /// Set by Loaded; until then, SelectionChanged is ignored.
        /// </summary>
        bool _IsLoaded;
        /// <summary>
        /// Stays false until SetSelection finishes. While it is false, the Switch* methods only
        /// change visibility and keep the values already loaded into the spinners.
        /// </summary>
        bool _IsSelectionSet;
        /// <summary>
        /// Integer current values read when each box is attached; only SetSelection reads them.
        /// </summary>
        int _Length1;
        int _Length2;
        NGRangeBox _NGRangeBoxLength1;
        NGRangeBox _NGRangeBoxLength2;
        #endregion Member variables

        #region Constructor

        public NGCodeLengthBox()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(NGCodeLengthBox_Loaded);
        }

        private void NGCodeLengthBox_Loaded(object sender, RoutedEventArgs e)
        {
            _IsLoaded = true;
        }

        #endregion Constructor

        #region Public Methods

        /// <summary>
        /// Both boxes must be attached by this point, because the Switch* methods and CaretSymbol
        /// use them.
        /// </summary>
        private void comLengthOptions_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!_IsLoaded)
                return;

            ToggleVisibility(comLengthOptions.SelectedIndex);
            CaretSymbol();
        }

        /// <summary>
        /// Adds the caret at most once, and removes every " ^" occurrence when both parameters are
        /// at their defaults.
        /// </summary>
        public void CaretSymbol()
        {
            if (IsFactoryDefaults())
            {
                if (tbkElementLabel.Text.Contains(" ^"))
                {
                    tbkElementLabel.Text = tbkElementLabel.Text.Replace(" ^", null);
                }
            }
            else
            {
                if (!tbkElementLabel.Text.Contains(" ^"))
                {
                    tbkElementLabel.Text = tbkElementLabel.Text + " ^";
                }
            }
            }

        /// <summary>
        /// Indexes outside 0–3 leave every element as it is. Otherwise all length elements are
        /// collapsed first, so only the chosen mode's elements end up visible.
        /// </summary>
        private void ToggleVisibility(int SelectedIndex)
        {
            switch (SelectedIndex)
            {
                case 0: HideAllSpinners();
                        SwitchToNone();
                                     break;
                case 1: HideAllSpinners();
                        SwitchToRange();
                                     break;
                case 2: HideAllSpinners();
                        SwitchToDescreteOne();
                                     break;
                case 3: HideAllSpinners();
                        SwitchToDescreteTwo();
                                     break;
            }

        }

        private void ResetBoundaries()
        {
            _NGRangeBoxLength1.spnDisplayValue.LowerRange = _Min;
            _NGRangeBoxLength1.spnDisplayValue.UpperRange = _Max;
            _NGRangeBoxLength2.spnDisplayValue.LowerRange = _Min;
            _NGRangeBoxLength2.spnDisplayValue.UpperRange = _Max;
        }

        /// <summary>
        /// Mode none shows no spinners. After the initial selection it also sets both values to 0,
        /// which SetSelection reads back as mode none.
        /// </summary>
        private void SwitchToNone()
        {
            if (_IsSelectionSet) // Prevent auto selection upon loading
            {
                ResetBoundaries();
                _NGRangeBoxLength1.spnDisplayValue.Value = 0;
                _NGRangeBoxLength2.spnDisplayValue.Value = 0;
            }
        }

        private void SwitchToRange()
        {
            tbkMinLength.Visibility = System.Windows.Visibility.Visible;
            tbkMaxLength.Visibility = System.Windows.Visibility.Visible;

            spLenght1.Visibility = System.Windows.Visibility.Visible;
            spLenght2.Visibility = System.Windows.Visibility.Visible;
            if (_IsSelectionSet) // Prevent auto selection upon loading
            {
                // The full bounds are restored before values are loaded, because bounds narrowed
                // in an earlier mode could exclude them. The first spinner gets SpinnerMin and the
                // second gets SpinnerMax, so first < second, which SetSelection reads as a range.
                ResetBoundaries();
                _NGRangeBoxLength1.UpdateDisplayValue(_NGRangeBoxLength1.CurrentObject.SpinnerMin.ToString());
                _NGRangeBoxLength2.UpdateDisplayValue(_NGRangeBoxLength2.CurrentObject.SpinnerMax.ToString());
            }
        }

        private void SwitchToDescreteOne()
        {
            spLenght1.Visibility = System.Windows.Visibility.Visible;
           
            tbkLength.Visibility = System.Windows.Visibility.Visible;
            if (_IsSelectionSet) // Prevent auto selection upon loading
            {
                ResetBoundaries();
                // One length must be at least 1, as in SetSelection, or it reads back as any length.
                _NGRangeBoxLength1.spnDisplayValue.LowerRange = 1;
                // Both spinners are set, since a first spinner that already holds the value raises
                // no ValueChanged; later the second follows it through spnDisplayValue1_ValueChanged.
                _NGRangeBoxLength1.UpdateDisplayValue(Math.Max(1, _NGRangeBoxLength1.CurrentObject.SpinnerMin).ToString());
                _NGRangeBoxLength2.UpdateDisplayValue(_NGRangeBoxLength1.spnDisplayValue.Value.ToString());
            }
        }

        private void SwitchToDescreteTwo()
        {
            
            tbkLengthTwo.Visibility = System.Windows.Visibility.Visible;
            tbkLengthOne.Visibility = System.Windows.Visibility.Visible;
            spLenght1.Visibility = System.Windows.Visibility.Visible;
            spLenght2.Visibility = System.Windows.Visibility.Visible;
            if (_IsSelectionSet) // Prevent auto selection upon loading
            {
                ResetBoundaries();
                // The first spinner gets SpinnerMax and the second gets SpinnerMin, so first >
                // second, which SetSelection reads as two exact lengths.
                _NGRangeBoxLength1.UpdateDisplayValue(_NGRangeBoxLength1.CurrentObject.SpinnerMax.ToString());
                _NGRangeBoxLength2.UpdateDisplayValue(_NGRangeBoxLength2.CurrentObject.SpinnerMin.ToString());
            }
        }


        private void HideAllSpinners()
        {
            tbkLength.Visibility = System.Windows.Visibility.Collapsed;
            tbkMinLength.Visibility = System.Windows.Visibility.Collapsed;
            tbkMaxLength.Visibility = System.Windows.Visibility.Collapsed;
            tbkLengthTwo.Visibility = System.Windows.Visibility.Collapsed;
            tbkLengthOne.Visibility = System.Windows.Visibility.Collapsed;
            spLenght1.Visibility = System.Windows.Visibility.Collapsed;
            spLenght2.Visibility = System.Windows.Visibility.Collapsed;
        }

        public bool IsFactoryDefaults()
        {
            if ((_NGRangeBoxLength1.CurrentObject.CurrentValue.Value == _NGRangeBoxLength1.CurrentObject.DefaultValue.Value) &&
                    (_NGRangeBoxLength2.CurrentObject.CurrentValue.Value == _NGRangeBoxLength2.CurrentObject.DefaultValue.Value))
                return true;

            return false;
        }

       /// <summary>
       /// Must run after both boxes are attached.
       /// </summary>
       public void SetSelection()
        {
            // Captures the first spinner's bounds only on the first call, before any narrowing
            // below changes them.
            if (_Min == -1)
            {
                _Min = _NGRangeBoxLength1.spnDisplayValue.LowerRange;
                _Max = _NGRangeBoxLength1.spnDisplayValue.UpperRange;
            }

            // Example with step 1, when the spinners show these lengths: 0 and 0 give mode 0; 4
            // and 10 give mode 1, with the first spinner capped at 9 and the second starting at 5;
            // 6 and 6 give mode 2; 10 and 4 give mode 3. Equal lengths that are not positive match
            // no branch and keep the current selection.
            if ((_Length1 == 0) && (_Length2 == 0))
            {
                comLengthOptions.SelectedIndex = 0;
            }
            else if (_Length1 < _Length2)
            {
                comLengthOptions.SelectedIndex = 1;
                _NGRangeBoxLength1.spnDisplayValue.UpperRange = _NGRangeBoxLength2.spnDisplayValue.Value - _NGRangeBoxLength1.CurrentObject.SpinnerStep;
                _NGRangeBoxLength2.spnDisplayValue.LowerRange = _NGRangeBoxLength1.spnDisplayValue.Value + _NGRangeBoxLength1.CurrentObject.SpinnerStep;
            }
            else if ((_Length1 > 0) && (_Length1 == _Length2))
            {
                // A single length may not drop below 1, because 0 and 0 would read back as mode
                // none.
                _NGRangeBoxLength1.spnDisplayValue.LowerRange = 1;
                comLengthOptions.SelectedIndex = 2;
            }
            else if (_Length2 < _Length1)
            {
                comLengthOptions.SelectedIndex = 3;
                _NGRangeBoxLength2.spnDisplayValue.UpperRange = _NGRangeBoxLength1.spnDisplayValue.Value - _NGRangeBoxLength1.CurrentObject.SpinnerStep;
                _NGRangeBoxLength1.spnDisplayValue.LowerRange = _NGRangeBoxLength2.spnDisplayValue.Value + _NGRangeBoxLength1.CurrentObject.SpinnerStep;
            }
            // Setting SelectedIndex above already runs SelectionChanged once the control is
            // loaded. This call also covers the unloaded case and a selection that did not change.
            // Both run before _IsSelectionSet is set, so the spinners keep their values.
            ToggleVisibility(comLengthOptions.SelectedIndex);
            _IsSelectionSet = true;
            if (IsFactoryDefaults())
            {
                if (tbkElementLabel.Text.Contains(" ^"))
                {
                    tbkElementLabel.Text = tbkElementLabel.Text.Replace(" ^", null);
                }
            }
            else
            {
                if (!tbkElementLabel.Text.Contains(" ^"))
                {
                    tbkElementLabel.Text = tbkElementLabel.Text + " ^";
                }
            }
        }

       /// <summary>
       /// index 0 attaches the first length and any other value attaches the second. The control
       /// must be an NGRangeBox whose current value converts to an integer.
       /// </summary>
       public void SetLength1Control(UIElement control, byte index)
        {
            if (index == 0)
            {
                _NGRangeBoxLength1 = control as NGRangeBox;
                _NGRangeBoxLength1.spnDisplayValue.ValueChanged += new XCodersSpinnerControl.Spinner.ValueChangedDelegate(spnDisplayValue1_ValueChanged);
                _Length1 = Convert.ToInt32(_NGRangeBoxLength1.CurrentObject.CurrentValue.Value);
                SetLength1Control(control);
            }
            else
            {
                _NGRangeBoxLength2 = control as NGRangeBox;
                _NGRangeBoxLength2.spnDisplayValue.ValueChanged += new XCodersSpinnerControl.Spinner.ValueChangedDelegate(spnDisplayValue2_ValueChanged);
                _Length2 = Convert.ToInt32(_NGRangeBoxLength2.CurrentObject.CurrentValue.Value);
                SetLength2Control(control);
            }
        }

        /// <summary>
        /// Keeps the second spinner consistent with the first for the current mode. In mode 1 its
        /// lower bound becomes first + step, and in mode 2 it copies the first value. Example with
        /// step 1 in mode 3: a first value of 8 caps the second at 7, and a first value of 0 caps
        /// it at 0 instead of -1.
        /// </summary>
        void spnDisplayValue1_ValueChanged(object sender, double Value)
        {
            if (comLengthOptions.SelectedIndex == 1)
            {
                _NGRangeBoxLength2.spnDisplayValue.LowerRange = _NGRangeBoxLength1.spnDisplayValue.Value + _NGRangeBoxLength1.CurrentObject.SpinnerStep;
            }
            if (comLengthOptions.SelectedIndex == 2)
            {
                _NGRangeBoxLength2.spnDisplayValue.Value = _NGRangeBoxLength1.spnDisplayValue.Value;
            }
            if (comLengthOptions.SelectedIndex == 3)
            {
                if (_NGRangeBoxLength1.spnDisplayValue.Value != 0)
                    _NGRangeBoxLength2.spnDisplayValue.UpperRange = _NGRangeBoxLength1.spnDisplayValue.Value - _NGRangeBoxLength1.CurrentObject.SpinnerStep;
                else
                    _NGRangeBoxLength2.spnDisplayValue.UpperRange = 0;
            }

            CaretSymbol();
            
        }

        /// <summary>
        /// Mirror of the first handler. In mode 1 the first spinner is capped at second − step, or
        /// at 0 when the second is 0. In mode 3 the first must stay at least second + step. Mode 2
        /// needs nothing here because the second spinner follows the first.
        /// </summary>
        void spnDisplayValue2_ValueChanged(object sender, double Value)
        {
            if (comLengthOptions.SelectedIndex == 1)
            {
                if (_NGRangeBoxLength2.spnDisplayValue.Value != 0)
                    _NGRangeBoxLength1.spnDisplayValue.UpperRange = _NGRangeBoxLength2.spnDisplayValue.Value - _NGRangeBoxLength1.CurrentObject.SpinnerStep;
                else
                    _NGRangeBoxLength1.spnDisplayValue.UpperRange = 0;

            }
            if (comLengthOptions.SelectedIndex == 3)
            {
                _NGRangeBoxLength1.spnDisplayValue.LowerRange = _NGRangeBoxLength2.spnDisplayValue.Value + _NGRangeBoxLength1.CurrentObject.SpinnerStep;
            }

            CaretSymbol();
        }

       /// <summary>
       /// Clears spLenght1 so it hosts only this box, shifts the box with a negative left margin
       /// and hides its own label. tbkElementLabel and the mode captions are then the visible text.
       /// </summary>
       public void SetLength1Control(UIElement control)
        {
            (control as NGRangeBox).Margin = new Thickness(-113, 0, 0, 0);
            (control as NGRangeBox).HideLabel();
            spLenght1.Children.Clear();

            spLenght1.Children.Add(control);

           
        }

        public void SetLength2Control(UIElement control)
        {
            (control as NGRangeBox).Margin = new Thickness(-108, 0, 0, 0);
            (control as NGRangeBox).HideLabel();
            spLenght2.Children.Clear();

            spLenght2.Children.Add(control);
        }

       /// <summary>
       /// Replaces the whole label, caret included. The caret returns on the next CaretSymbol or
       /// SetSelection call.
       /// </summary>
       public void SetSelectorCaption(string caption)
       {
           tbkElementLabel.Text = caption;
       }

        #endregion Public Methods
    }
}
