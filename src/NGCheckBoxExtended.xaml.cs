/*
 * Shows one Parameter as a labelled check box that is checked when the parameter's value is "1"
 * and unchecked for anything else. Assigning CurrentObject, which the constructor does, fills the
 * check box, label, tooltip and inline help. A " ^" after the title marks a current value that
 * differs from the default. Dependent panels added through LoadDependetns carry in their ToolTip
 * the value at which they show. Once the control is loaded, the Checked/Unchecked handlers toggle
 * those panels and raise PrimaryRoutedEvent with the new and previous values.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using NGSolutionGlobals;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace NGCompositeControls
{
    public partial class NGCheckBoxExtended : UserControl
	{
        #region Constructor

        /// <summary>
        /// For a non-null object, setting CurrentObject here runs CurrentObjectPropertyChanged,
        /// because the property starts null. The control is therefore filled before it is loaded,
        /// and the Checked/Unchecked handlers return early at that point without raising any event.
        /// </summary>
        public NGCheckBoxExtended(ref Parameter CreatingObject)
        {
            // Required to initialize variables
            InitializeComponent();

            this.CurrentObject = CreatingObject;
            this.MouseEnter += new MouseEventHandler(NGCheckBoxExtended_MouseEnter);
        }

        private void NGCheckBoxExtended_MouseEnter(object sender, MouseEventArgs e)
        {
        }

        #endregion Constructor

        #region Public Methods

        /// <summary>
        /// Only the check box changes here; CurrentObject is left as it is. Once the control is
        /// loaded, a change of state runs the Checked or Unchecked handler, which raises the routed
        /// event.
        /// </summary>
        public void UpdateDisplayValue(string Value)
        {
            chkDisplayValue.IsChecked = ConvertToBoolean(Value);
        }

        public NGSolutionGlobals.Parameter CurrentObject
        {
            get { return (Parameter)GetValue(CurrentObjectProperty); }
            set { SetValue(CurrentObjectProperty, value); }
        }

        private static void CurrentObjectPropertyChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs e)
        {
            NGCheckBoxExtended ngCheckBoxExtended = depObj as NGCheckBoxExtended;
            if (ngCheckBoxExtended != null)
            {
                ngCheckBoxExtended.chkDisplayValue.IsChecked = ConvertToBoolean(ngCheckBoxExtended.CurrentObject.CurrentValue.Value);
                // This compares the stored strings, not the check box state. Example: current "1"
                // against default "1" shows the bare title, while current "0" against default "1"
                // shows "Title ^".
                if (ngCheckBoxExtended.CurrentObject.DefaultValue.Value == ngCheckBoxExtended.CurrentObject.CurrentValue.Value)
                {
                    ngCheckBoxExtended.tbkElementLabel.Text = ngCheckBoxExtended.CurrentObject.Title;
                }
                else
                {
                    ngCheckBoxExtended.tbkElementLabel.Text = ngCheckBoxExtended.CurrentObject.Title + " ^";
                }

                // Description must be non-null here. A blank or whitespace-only description clears
                // the tooltip instead of showing empty text.
                if (ngCheckBoxExtended.CurrentObject.Description.Trim().Length != 0)
                    ngCheckBoxExtended.chkDisplayValue.ToolTip = ngCheckBoxExtended.CurrentObject.Description;
                else
                    ngCheckBoxExtended.chkDisplayValue.ToolTip = null;

                // Inline help is hidden first, so a later object without InlineInfo does not leave
                // the earlier text visible.
                ngCheckBoxExtended.tbkInlineHelp.Visibility = System.Windows.Visibility.Collapsed;
                if ((ngCheckBoxExtended.CurrentObject.InlineInfo != null) && (ngCheckBoxExtended.CurrentObject.InlineInfo.Trim().Length > 0))
                {
                    ngCheckBoxExtended.tbkInlineHelp.Visibility = System.Windows.Visibility.Visible;
                    ngCheckBoxExtended.tbkInlineHelp.Text = ngCheckBoxExtended.CurrentObject.InlineInfo;
                }
            }
        }

        
        public static readonly DependencyProperty CurrentObjectProperty =
                DependencyProperty.Register("CurrentObject", typeof(Parameter), typeof(NGCheckBoxExtended),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.None, CurrentObjectPropertyChanged));
            

        /// <summary>
        /// Only the exact string "1" yields true. "0", "true", an empty string and null all yield
        /// false, so the check box is never set to the indeterminate state.
        /// </summary>
        private static bool? ConvertToBoolean(string value)
        {
            if (value == "1")
                return true;
            else
                return false;
        }

        /// <summary>
        /// Each dependent panel stores in its ToolTip the value ("0" or "1") for which it is shown,
        /// and the Checked/Unchecked handlers read that back. A panel starts collapsed unless its
        /// value equals the current value. Example: with current value "1", a panel loaded for "0"
        /// is added collapsed.
        /// </summary>
        public void LoadDependetns(StackPanel dependents, string value)
        {
            if (value != CurrentObject.CurrentValue.Value)
                dependents.Visibility = System.Windows.Visibility.Collapsed;

            dependents.ToolTip = value;
            
            
            spCheckBoxDependents.Children.Add(dependents);
        }

        private void chkDisplayValue_Unchecked(object sender, RoutedEventArgs e)
        {
            // This skips the work while IsChecked is being set before the control is loaded. The
            // initial fill then raises no routed event and leaves dependent visibility to
            // LoadDependetns.
            if (!this.IsLoaded)
                return;

            // Hide/show dependants
            for (int i = 0; i < spCheckBoxDependents.Children.Count; i++)
            {
                // Every child must be a StackPanel with a non-null ToolTip, as LoadDependetns adds
                // them. Panels for "0" are shown and all others are hidden.
                if (((StackPanel)spCheckBoxDependents.Children[i]).ToolTip.ToString() == "0")
                    spCheckBoxDependents.Children[i].Visibility = System.Windows.Visibility.Visible;
                else
                    spCheckBoxDependents.Children[i].Visibility = System.Windows.Visibility.Collapsed;
            }

            RaiseDynamicRoutedEvent("0", "1");

            // The caret reflects CurrentObject's stored values at this moment; this handler does
            // not write CurrentValue itself.
            if (CurrentObject.DefaultValue.Value == CurrentObject.CurrentValue.Value)
            {
                tbkElementLabel.Text = CurrentObject.Title;
            }
            else
            {
                tbkElementLabel.Text = CurrentObject.Title + " ^";
            }
        }

        private void chkDisplayValue_Checked(object sender, RoutedEventArgs e)
        {
            if (!this.IsLoaded)
                return;

            // Hide/show dependants
            for (int i = 0; i < spCheckBoxDependents.Children.Count; i++)
            {
                // This is the mirror of the Unchecked loop: only panels registered for "1" stay
                // visible.
                if (((StackPanel)spCheckBoxDependents.Children[i]).ToolTip.ToString() == "1")
                    spCheckBoxDependents.Children[i].Visibility = System.Windows.Visibility.Visible;
                else
                    spCheckBoxDependents.Children[i].Visibility = System.Windows.Visibility.Collapsed;
            }

            RaiseDynamicRoutedEvent("1", "0");
            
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
            // The check box is set before the value is stored. Any Checked/Unchecked handler this
            // triggers therefore runs while CurrentValue still holds the earlier value.
            chkDisplayValue.IsChecked = ConvertToBoolean(CurrentObject.DefaultValue.Value);
            CurrentObject.SetCurrentValue(CurrentObject.DefaultValue);
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Packs the new and previous strings with the parameter's ID into NGDynamicRoutedEventArgs
        /// and raises them as PrimaryRoutedEvent from this control. Handlers along the event's
        /// route can then tell which parameter changed.
        /// </summary>
        private void RaiseDynamicRoutedEvent(string NewValue, string OldValue)
        {
            var eventArgs = new NGDynamicRoutedEventArgs();
            eventArgs.NewValue = NewValue;
            eventArgs.PreviousValue = OldValue;
            eventArgs.ParamID = CurrentObject.ID;

            eventArgs.RoutedEvent = MasterDynamicEvents.PrimaryRoutedEvent;
            RaiseEvent(eventArgs);
        }

        #endregion Private Methods
    }
}
