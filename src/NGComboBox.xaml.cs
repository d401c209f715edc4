using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using NGSolutionGlobals;

namespace NGCompositeControls
{
    /// <summary>
    /// Partial class of NGComboBox
    /// Derived from UserControl
    /// contains LocalFunctions():void,RaiseDynamicRoutedEvent():void, 
    /// comDisplayValues_SelectionChanged():void, LoadDependetns():void, ResetToDefault():void
    /// AddComboOption():void, CurrentObjectPropertyChanged(): void, constructor NGComboBox()
    /// Members declared: CurrentObjectProperty
    /// Fire Events: DynamicRoutedEvent
    /// </summary>
    public partial class NGComboBox : UserControl
    {

        #region members declaration

        /// <summary>
        /// DependencyProperty to hold set or change parameter's details
        /// </summary>
        public static readonly DependencyProperty CurrentObjectProperty = DependencyProperty.Register(
            "CurrentObject", typeof(Parameter), typeof(NGComboBox), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.None,
                new PropertyChangedCallback(CurrentObjectPropertyChanged)));

        #endregion

        #region constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="CreatingObject">Parameter to Load</param>
        public NGComboBox(ref Parameter CreatingObject)
        {
            InitializeComponent();
            // InitializeComponent must run first, because the property callback writes to the
            // label, combo and help text.
            this.CurrentObject = CreatingObject;
            // Insert code required on object creation below this point.
        }

        #endregion

        #region local functions

        /// <summary>
        /// UpdateDisplayValue...
        /// </summary>
        /// <param name="Value">system value</param>
        public void UpdateDisplayValue(string Value)
        {
            // The value is taken as a list position, so "2" selects the third option. Text that is
            // not a number throws a FormatException.
            this.comDisplayValues.SelectedIndex = Convert.ToInt32(Value);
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
            NGComboBox CurrentNGComboBox = depObj as NGComboBox;
            if (CurrentNGComboBox != null)
            {
                if (CurrentNGComboBox.CurrentObject.DefaultValue.Value == CurrentNGComboBox.CurrentObject.CurrentValue.Value)
                {
                    CurrentNGComboBox.tbkElementLabel.Text = CurrentNGComboBox.CurrentObject.Title;
                }
                else
                {
                    CurrentNGComboBox.tbkElementLabel.Text = CurrentNGComboBox.CurrentObject.Title + " ^";
                }
                if (CurrentNGComboBox.CurrentObject.Description.Trim().Length != 0)
                {
                    CurrentNGComboBox.comDisplayValues.ToolTip = CurrentNGComboBox.CurrentObject.Description;
                }
                else
                {
                    CurrentNGComboBox.comDisplayValues.ToolTip = null;
                }
                // The inline help is hidden first, so a later empty InlineInfo hides it again.
                CurrentNGComboBox.tbkInlineHelp.Visibility = Visibility.Collapsed;
                if ((CurrentNGComboBox.CurrentObject.InlineInfo != null) && (CurrentNGComboBox.CurrentObject.InlineInfo.Trim().Length > 0))
                {
                    CurrentNGComboBox.tbkInlineHelp.Visibility = Visibility.Visible;
                    CurrentNGComboBox.tbkInlineHelp.Text = CurrentNGComboBox.CurrentObject.InlineInfo;
                }
            }
        }

        /// <summary>
        /// AddComboOption...
        /// </summary>
        /// <param name="item">Parameter Value</param>
        /// <param name="loopcount">count</param>
        public void AddComboOption(ParameterValue item, int loopcount)
        {
            comDisplayValues.Items.Add(item.Caption);
            // loopcount must equal the position at which this caption lands in the list, because
            // it is used as the SelectedIndex.
            if (CurrentObject.CurrentValue.Value == item.Value)
            {
                this.comDisplayValues.SelectedIndex = loopcount;
            }
        }

        /// <summary>
        /// LoadDependetns...
        /// </summary>
        /// <param name="dependents">Stack Panel for dependents</param>
        /// <param name="caption">caption of dependent...</param>
        public void LoadDependetns(StackPanel dependents, string caption)
        {
            // With nothing selected yet the panel belongs to an option before the current one, so it
            // starts collapsed; selecting the current option later sets every panel's visibility.
            if (comDisplayValues.SelectedItem == null || caption != comDisplayValues.SelectedItem.ToString())
            {
                dependents.Visibility = Visibility.Collapsed;
            }
            dependents.ToolTip = caption;
            spComboBoxDependents.Children.Add(dependents);
        }

        /// <summary>
        /// comDisplayValues_SelectionChanged...
        /// </summary>
        /// <param name="sender">Dependency Object</param>
        /// <param name="e">Selection Changed Event Arguments</param>
        private void comDisplayValues_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ParameterValue[] pValues;
            int index = -1;

            for (int i = 0; i < spComboBoxDependents.Children.Count; i++)
            {
                // This compares references, so it only matches when the tooltip holds the same
                // string instance as the selected caption.
                if ((spComboBoxDependents.Children[i] as StackPanel).ToolTip == comDisplayValues.SelectedItem)
                {
                    spComboBoxDependents.Children[i].Visibility = Visibility.Visible;
                }
                else
                {
                    spComboBoxDependents.Children[i].Visibility = Visibility.Collapsed;
                }
            }

            // Finds the position of the current value. If nothing matches, index ends at Count-1,
            // which is the last entry.
            foreach (ParameterValue paraItem in CurrentObject.ParaValues.Values)
            {
                index++;
                if (paraItem.Value.Equals(CurrentObject.CurrentValue.Value))
                {
                    break;
                }
            }
            /////end of the foreach loop


            if (index >= 0 && CurrentObject.ParaValues.Count > 0)
            {
                //Assign the value to the ParameterValue Array 
                //(Parameter is dictionary object so that componet can not be accessible directly)
                pValues = new ParameterValue[CurrentObject.ParaValues.Count];
                // The copy keeps the dictionary's Values order, which has to match the order the
                // options were added to the combo for SelectedIndex to line up.
                CurrentObject.ParaValues.Values.CopyTo(pValues, 0);
                //Send the previous and the selected value to raise the dynamic event. The previous
                //value is CurrentValue itself, so one that matches no option is reported as it is.
                RaiseDynamicRoutedEvent(CurrentObject.CurrentValue.Value, pValues[comDisplayValues.SelectedIndex].Value);
                if (CurrentObject.DefaultValue.Value == CurrentObject.CurrentValue.Value)
                {
                    tbkElementLabel.Text = CurrentObject.Title;
                }
                else
                {
                    tbkElementLabel.Text = CurrentObject.Title + " ^";
                }
            }
        }

        /// <summary>
        /// Reset to default value...
        /// </summary>
        public void ResetToDefault()
        {
            // The default value is a system value, so the option at its key's position is selected,
            // as NGDOMParser does for the current value.
            this.comDisplayValues.SelectedIndex = new List<string>(CurrentObject.ParaValues.Keys).IndexOf(CurrentObject.DefaultValue.Value);
            CurrentObject.SetCurrentValue(CurrentObject.DefaultValue);
        }

        /// <summary>
        /// RaiseDynamicRoutedEvent...
        /// Fires when child control values are changed
        /// </summary>
        /// <param name="OldValue">Old Value</param>
        /// <param name="NewValue">New Value</param>
        private void RaiseDynamicRoutedEvent(string OldValue, string NewValue)
        {
            NGDynamicRoutedEventArgs newEvent = new NGDynamicRoutedEventArgs();
            newEvent.NewValue = NewValue;
            newEvent.PreviousValue = OldValue;
            newEvent.ParamID = this.CurrentObject.ID;
            // This event sets no UiControlType, unlike the check box's "TICK".
            newEvent.RoutedEvent = MasterDynamicEvents.PrimaryRoutedEvent;
            this.RaiseEvent(newEvent);
        }

        #endregion
    }
}
