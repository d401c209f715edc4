using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using NGSolutionGlobals;

namespace NGCompositeControls
{
    /// <summary>
    /// Partial class of NGCheckBoxStandard
    /// Derived from UserControl
    /// contains localFunctions():void,RaiseDynamicRoutedEvent():void, chkDisplayValue_Checked():void, chkDisplayValue_Unchecked():void, 
    /// Uncheck():void, Check():void, NGCheckBoxStandard_MouseEnter():void,  LoadDependentns():void, ConvertToBoolean():System.Nullable<bool>,
    /// CurrentObjectPropertyChanged():void, constructor NGCheckBoxStandard()
    /// Members declared: CurrentObjectProperty
    /// Fire Events: DynamicRoutedEvent
    /// </summary>
    public partial class NGCheckBoxStandard : UserControl
    {

        #region members declaration

        /// <summary>
        /// DependencyProperty to hold set or change parameter's details
        /// </summary>
        public static readonly DependencyProperty CurrentObjectProperty = DependencyProperty.Register(
            "CurrentObject", typeof(Parameter), typeof(NGCheckBoxStandard), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.None,
                new PropertyChangedCallback(CurrentObjectPropertyChanged)));

        #endregion

        #region constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="CreatingObject">Parameter object to load</param>
        public NGCheckBoxStandard(ref Parameter CreatingObject)
        {
            InitializeComponent();
            // Setting CurrentObject runs CurrentObjectPropertyChanged, so the named child controls
            // must already exist; that is why InitializeComponent comes first.
            this.CurrentObject = CreatingObject;
            // Insert code required on object creation below this point.
            this.MouseEnter += new System.Windows.Input.MouseEventHandler(NGCheckBoxStandard_MouseEnter);
        }

        #endregion

        #region local functions

        void NGCheckBoxStandard_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {

        }

        /// <summary>
        /// UpdateDisplayValue...
        /// </summary>
        /// <param name="Value">system value</param>
        public void UpdateDisplayValue(string Value)
        {
            // Only "1" checks the box; any other text, including null, unchecks it.
            this.chkDisplayValue.IsChecked = ConvertToBoolean(Value);
        }

        /// <summary>
        /// DependencyProperty object
        /// </summary>
        public Parameter CurrentObject
        {
            get
            {
                return (Parameter)GetValue(CurrentObjectProperty);
            }
            set
            {
                SetValue(CurrentObjectProperty, value);
            }
        }

        /// <summary>
        /// Call back function for dependency property
        /// </summary>
        /// <param name="depObj">Dependency Object</param>
        /// <param name="e">RoutedPropertyChangArgs</param>
        private static void CurrentObjectPropertyChanged(DependencyObject depObj,
           DependencyPropertyChangedEventArgs e)
        {
            NGCheckBoxStandard CurrentNGCheckBox = depObj as NGCheckBoxStandard;
            if (CurrentNGCheckBox != null)
            {

                // Before the control is loaded, the Checked and Unchecked handlers return at once,
                // so this sets the initial state without showing dependents or raising the change
                // event.
                CurrentNGCheckBox.chkDisplayValue.IsChecked = ConvertToBoolean(CurrentNGCheckBox.CurrentObject.CurrentValue.Value);

                // A trailing " ^" on the title marks a value that differs from its default, for
                // example a default of "0" and a current value of "1".
                if (CurrentNGCheckBox.CurrentObject.DefaultValue.Value == CurrentNGCheckBox.CurrentObject.CurrentValue.Value)
                {
                    CurrentNGCheckBox.chkDisplayValue.Content = CurrentNGCheckBox.CurrentObject.Title;
                }
                else
                {
                    CurrentNGCheckBox.chkDisplayValue.Content = CurrentNGCheckBox.CurrentObject.Title + " ^";
                }
                // A blank description clears the tooltip instead of showing an empty one.
                if (CurrentNGCheckBox.CurrentObject.Description.Trim().Length != 0)
                {
                    CurrentNGCheckBox.chkDisplayValue.ToolTip = CurrentNGCheckBox.CurrentObject.Description;
                }
                else
                {
                    CurrentNGCheckBox.chkDisplayValue.ToolTip = null;
                }
            }
        }

        /// <summary>
        /// Convert zero,1 to bool
        /// </summary>
        /// <param name="value"></param>
        /// <returns>bool expression</returns>
        private static bool? ConvertToBoolean(String value)
        {
            // Anything other than "1" maps to false, so "true", " 1" and null all count as
            // unchecked.
            if (value == "1")
                return true;
            return false;
        }

        /// <summary>
        /// Dependent stack panel
        /// </summary>
        /// <param name="dependents">StackPanel</param>
        /// <param name="value">selected value...</param>
        public void LoadDependetns(StackPanel dependents, string value)
        {
            // The tooltip stores the check value ("0" or "1") that makes this dependent panel
            // visible. The check handlers read it back, so it must not be used for display text.
            if (value != CurrentObject.CurrentValue.Value)
            {
                dependents.Visibility = Visibility.Collapsed;
            }
            dependents.ToolTip = value;

            spCheckBoxDependents.Children.Add(dependents);
        }

        /// <summary>
        /// Event handler of CheckBox Unchecked
        /// </summary>
        /// <param name="sender">Dependency Object</param>
        /// <param name="e">Routed Event argument</param>
        private void chkDisplayValue_Unchecked(object sender, RoutedEventArgs e)
        {
            //// when the loading screen is displayed, dipendent element are hiding.
            if (!(this.IsLoaded))
            {
                return;
            }
            for (int i = 0; i < this.spCheckBoxDependents.Children.Count; i++)
            {
                // Only StackPanel children added through LoadDependetns are expected here; each
                // one's tooltip holds the value that shows it.
                if ((this.spCheckBoxDependents.Children[i] as StackPanel).ToolTip.ToString() == "0")
                {
                    this.spCheckBoxDependents.Children[i].Visibility = Visibility.Visible;
                }
                else
                {
                    this.spCheckBoxDependents.Children[i].Visibility = Visibility.Collapsed;
                }
            }
            // Arguments are new then old: "0" is the new value and "1" the previous one.
            RaiseDynamicRoutedEvent("0", "1");
            if (CurrentObject.DefaultValue.Value == CurrentObject.CurrentValue.Value)
            {
                chkDisplayValue.Content = CurrentObject.Title;
            }
            else
            {
                chkDisplayValue.Content = CurrentObject.Title + " ^";
            }
        }

        /// <summary>
        /// Event handler of CheckBox Checked
        /// </summary>
        /// <param name="sender">Dependency Object</param>
        /// <param name="e">Routed Event argument</param>
        private void chkDisplayValue_Checked(object sender, RoutedEventArgs e)
        {
            //// when the loading screen is displayed, dipendent element are hiding.
            if (!(this.IsLoaded))
            {
                return;
            }
            for (int i = 0; i < this.spCheckBoxDependents.Children.Count; i++)
            {
                if ((this.spCheckBoxDependents.Children[i] as StackPanel).ToolTip.ToString() == "1")
                {
                    this.spCheckBoxDependents.Children[i].Visibility = Visibility.Visible;
                }
                else
                {
                    this.spCheckBoxDependents.Children[i].Visibility = Visibility.Collapsed;
                }
            }
            // Arguments are new then old: "1" is the new value and "0" the previous one.
            RaiseDynamicRoutedEvent("1", "0");
            if (CurrentObject.DefaultValue.Value == CurrentObject.CurrentValue.Value)
            {
                chkDisplayValue.Content = CurrentObject.Title;
            }
            else
            {
                chkDisplayValue.Content = CurrentObject.Title + " ^";
            }
        }

        /// <summary>
        /// Checks the Check Box
        /// </summary>
        public void Check()
        {
            this.chkDisplayValue.IsChecked = new bool?(true);
        }

        /// <summary>
        /// UnChecks the Check Box
        /// </summary>
        public void Uncheck()
        {
            this.chkDisplayValue.IsChecked = new bool?(false);
        }

        /// <summary>
        /// Reset to default value...
        /// </summary>
        public void ResetToDefault()
        {

            // Setting IsChecked raises Checked or Unchecked, which fire the change event before
            // the parameter's current value is reset.
            this.chkDisplayValue.IsChecked = ConvertToBoolean(CurrentObject.DefaultValue.Value);
            CurrentObject.SetCurrentValue(CurrentObject.DefaultValue);

        }

        /// <summary>
        /// RaiseDynamicRoutedEvent
        /// </summary>
        /// <param name="NewValue">New Value</param>
        /// <param name="OldValue">Old Value</param>
        private void RaiseDynamicRoutedEvent(string NewValue, string OldValue)
        {
            // Dispaching dynamic event...
            NGSolutionGlobals.NGDynamicRoutedEventArgs newEvent = new NGSolutionGlobals.NGDynamicRoutedEventArgs();
            newEvent.NewValue = NewValue;
            newEvent.PreviousValue = OldValue;
            newEvent.ParamID = CurrentObject.ID;
            // "TICK" tells listeners that the change came from a check box.
            newEvent.UiControlType = "TICK";
            newEvent.RoutedEvent = MasterDynamicEvents.PrimaryRoutedEvent;
            this.RaiseEvent(newEvent);
        }

        #endregion


    }
}
