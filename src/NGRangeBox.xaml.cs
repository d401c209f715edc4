/*
 * Wraps a numeric spinner around a Parameter. Assigning CurrentObject copies the parameter's min,
 * max, step and current value into the spinner, and sets the label, tooltip and inline help. When
 * the spinner changes after the control has loaded, the handler raises PrimaryRoutedEvent with the
 * parameter ID, the old CurrentValue and the new number as text. It then re-marks the label. The
 * handler does not write CurrentValue itself; in the shown code ResetToDefault stores a value
 * directly.
 */
using System;
using System.Windows.Controls;
using NGSolutionGlobals;
using System.Windows;
using System.Windows.Markup;
using XCodersSpinnerControl;

namespace NGCompositeControls
{
    /// <summary>
    /// The range adjustment class controls the display and the interaction of the range control.  
    /// </summary>
    public partial class NGRangeBox : UserControl
    {
        /// <summary>
        /// CurrentObject stays null until it is assigned, and the value-change handler reads it, so
        /// assign it before the control loads.
        /// </summary>
        public NGRangeBox()
        {
            InitializeComponent();
        }

        public NGRangeBox(ref NGSolutionGlobals.Parameter CreatingObject)
        {
            // InitializeComponent must run before CurrentObject is set, because the change
            // callback writes to named parts created by it.
            InitializeComponent();
            this.CurrentObject = CreatingObject;
        }

        public void UpdateDisplayValue(string Value)
        {
            this.spnDisplayValue.Value = System.Convert.ToDouble(Value);
        }

/// ---------------------------Dependency Property ------------------------
        public Parameter CurrentObject
        {
            get { return (Parameter)GetValue(CurrentObjectProperty); }
            set { SetValue(CurrentObjectProperty, value); }
        }

        public static readonly DependencyProperty CurrentObjectProperty =
            DependencyProperty.Register("CurrentObject", typeof(Parameter), typeof(NGRangeBox),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.None, new PropertyChangedCallback(CurrentObjectPropertyChanged)));


        private static void CurrentObjectPropertyChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs e)
        {
            NGRangeBox ngrbObj = depObj as NGRangeBox;
            if (ngrbObj != null)
            {

                ngrbObj.spnDisplayValue.LowerRange = System.Convert.ToDouble(ngrbObj.CurrentObject.SpinnerMin);
                ngrbObj.spnDisplayValue.UpperRange = System.Convert.ToDouble(ngrbObj.CurrentObject.SpinnerMax);
                ngrbObj.spnDisplayValue.IncrememtAmount = System.Convert.ToDouble(ngrbObj.CurrentObject.SpinnerStep);

                ngrbObj.spnDisplayValue.Value =  System.Convert.ToDouble(ngrbObj.CurrentObject.CurrentValue.Value);

                // A " ^" suffix marks a value that differs from the default. The comparison is on
                // exact text, so a default of "5" and a current value of "5.0" count as different.
                if (ngrbObj.CurrentObject.DefaultValue.Value == ngrbObj.CurrentObject.CurrentValue.Value)
                {
                    ngrbObj.tbkElementLabel.Text = ngrbObj.CurrentObject.Title;
                }
                else
                {
                    ngrbObj.tbkElementLabel.Text = ngrbObj.CurrentObject.Title + " ^";
                }
                //Check if properties are present before showing them
                if (ngrbObj.CurrentObject.Description.Trim().Length != 0)
                {
                    ngrbObj.spnDisplayValue.ToolTip = ngrbObj.CurrentObject.Description;
                }
                else
                {
                    ngrbObj.spnDisplayValue.ToolTip = null;
                }

                //Check if properties are present before showing them; an earlier object's help is
                //hidden first
                ngrbObj.tbkInlineHelp.Visibility = Visibility.Collapsed;
                // The null check comes first because Trim on null would throw. A blank or
                // whitespace-only string leaves the help hidden.
                if (ngrbObj.CurrentObject.InlineInfo != null)
                {
                    if (ngrbObj.CurrentObject.InlineInfo.Trim().Length > 0)
                    {
                        ngrbObj.tbkInlineHelp.Visibility = Visibility.Visible;
                        ngrbObj.tbkInlineHelp.Text = ngrbObj.CurrentObject.InlineInfo;
                    }

                }
            }
        }
/// -----------------------------End of Dependecy Propery--------------------


      /// <summary>
      /// Event Handler called when the value of the spinner has changed.      
      /// </summary>
      /// <param name="sender">The sender.</param>
      /// <param name="Value">The value.</param>
        private void spnDisplayValue_ValueChanged(object sender, double Value)
        {
            //Check if items has been loaded to the control, else return
            if (!this.IsLoaded)
            {
                // Any change made before load, such as the value copied in from CurrentObject
                // during construction, raises no event.
                return;
            }

            // The old value is read before the event is raised, because listeners may update
            // CurrentValue. The label check that follows then sees whatever they stored.
            string OldValue = CurrentObject.CurrentValue.Value;

            // Value.ToString uses the current culture, so 2.5 can become "2.5" or "2,5".
            RaiseDynamicRoutedEvent(OldValue, Value.ToString());

           if (CurrentObject.DefaultValue.Value == CurrentObject.CurrentValue.Value)
                {
                    tbkElementLabel.Text = CurrentObject.Title;
                }
                else
                {
                    tbkElementLabel.Text = CurrentObject.Title + " ^";
                }
        }

        public void ResetToDefault()
        {
            // If moving the spinner raises ValueChanged, the event still reports the old
            // CurrentValue as the previous value, because the default is stored only afterwards.
            this.spnDisplayValue.Value = System.Convert.ToDouble(CurrentObject.DefaultValue.Value);
            CurrentObject.SetCurrentValue(CurrentObject.DefaultValue);
        }

        public void ShowLabel()
        {
            this.tbkElementLabel.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// This also hides the inline help, which ShowLabel does not restore. The help stays hidden
        /// until CurrentObject is assigned again.
        /// </summary>
        public void HideLabel()
        {
            this.tbkElementLabel.Visibility = Visibility.Collapsed;
            this.tbkInlineHelp.Visibility = Visibility.Collapsed;
        }

        private void RaiseDynamicRoutedEvent(string OldValue, string NewValue)
        {
            NGDynamicRoutedEventArgs args = new NGDynamicRoutedEventArgs();
            args.NewValue = NewValue;
            args.PreviousValue = OldValue;
            // Listeners identify the changed parameter by ID and get both values as strings.
            args.ParamID = this.CurrentObject.ID;
            args.RoutedEvent = MasterDynamicEvents.PrimaryRoutedEvent;
            this.RaiseEvent(args);
        }
    }
}
