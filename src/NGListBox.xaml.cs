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
    /// Partial class of NGListBox
    /// contains local functions():void, ResetToDefault():void, LocalFunctions():void,RaiseDynamicRoutedEvent():void, 
    /// lstDisplayValues_SelectionChanged():void, CurrentObjectPropertyChanged():void, constructor NGListBox()
    /// Members declared: CurrentObjectProperty
    /// </summary>
    public partial class NGListBox : UserControl
    {

        #region members declaration

        /// <summary>
        /// DependencyProperty to hold set or change parameter's details
        /// </summary>
        public static readonly DependencyProperty CurrentObjectProperty = DependencyProperty.Register(
            "CurrentObject", typeof(Parameter), typeof(NGListBox), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.None,
                new PropertyChangedCallback(CurrentObjectPropertyChanged)));

        #endregion

        #region constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="CreatingObject">Parameter to Load</param>
        public NGListBox(ref Parameter CreatingObject)
        {
            InitializeComponent();
            // The callback fills the list, so InitializeComponent has to create the list box
            // before this line.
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
            // Rows follow the order of ParaValues, whose keys are the system values.
            this.lstDisplayValues.SelectedIndex = new List<string>(CurrentObject.ParaValues.Keys).IndexOf(Value);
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
            // The rows of an earlier parameter are cleared before the new values are added.
            int loopcount = 0;
            NGListBox CurrentNGListBox = depObj as NGListBox;
            if (CurrentNGListBox != null)
            {
                CurrentNGListBox.lstDisplayValues.Items.Clear();
                CurrentNGListBox.tbkElementLabel.Text = CurrentNGListBox.CurrentObject.Title;
                if (CurrentNGListBox.CurrentObject.Description.Trim().Length != 0)
                {
                    CurrentNGListBox.lstDisplayValues.ToolTip = CurrentNGListBox.CurrentObject.Description;
                }
                else
                {
                    CurrentNGListBox.lstDisplayValues.ToolTip = null;
                }
                foreach (ParameterValue paraValue in CurrentNGListBox.CurrentObject.ParaValues.Values)
                {
                    // The list holds ParameterValue objects themselves rather than captions as in
                    // NGComboBox, so what each row shows depends on ParameterValue's text form.
                    CurrentNGListBox.lstDisplayValues.Items.Add(paraValue);
                    // If several values match, the last match becomes the selection.
                    if (CurrentNGListBox.CurrentObject.CurrentValue.Value == paraValue.Value)
                    {
                        CurrentNGListBox.lstDisplayValues.SelectedIndex = loopcount;
                    }
                    loopcount++;
                }
            }
        }

        /// <summary>
        /// lstDisplayValues_SelectionChanged
        /// </summary>
        /// <param name="sender">Dependency Object</param>
        /// <param name="e">Selection Changed Event Arguments</param>
        private void lstDisplayValues_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ParameterValue pickedValue = this.lstDisplayValues.SelectedItem as ParameterValue;
            if (pickedValue != null)
            {
                RaiseDynamicRoutedEvent(CurrentObject.CurrentValue.Value, pickedValue.Value);
            }
        }



        /// <summary>
        /// Reset to default value...
        /// </summary>
        public void ResetToDefault()
        {
            // The default value is a system value, so the row at its key's position is selected.
            this.lstDisplayValues.SelectedIndex = new List<string>(CurrentObject.ParaValues.Keys).IndexOf(CurrentObject.DefaultValue.Value);
            CurrentObject.SetCurrentValue(CurrentObject.DefaultValue);
        }


        /// <summary>
        /// RaiseDynamicRoutedEvent...
        /// </summary>
        /// <param name="OldValue">Old Value</param>
        /// <param name="NewValue">New Value</param>
        private void RaiseDynamicRoutedEvent(string OldValue, string NewValue)
        {
            NGDynamicRoutedEventArgs args = new NGDynamicRoutedEventArgs();
            args.NewValue = NewValue;
            args.PreviousValue = OldValue;
            args.ParamID = this.CurrentObject.ID;
            args.RoutedEvent = MasterDynamicEvents.PrimaryRoutedEvent;
            this.RaiseEvent(args);
        }

        #endregion


    }
}
