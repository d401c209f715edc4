using System;
using System.Windows;
using System.Windows.Controls;
using NGSolutionGlobals;

namespace NGCompositeControls
{
    /// <summary>
    /// Radio list class represent the UI and core logic of a radio button list control.
    /// </summary>
    public partial class NGRadioList : UserControl
    {

        /// <summary>
        /// The Parameter is passed by ref but stored as a reference, so later edits made through
        /// CurrentObject change the caller's object.
        /// </summary>
        public NGRadioList(ref Parameter CreatingObject)
        {
            InitializeComponent();
            // Setting CurrentObject runs CurrentObjectPropertyChanged, which fills the label and
            // tooltip, so InitializeComponent must come first.
            this.CurrentObject = CreatingObject;
        }

        /// <summary>
        /// Value is the system value, as NGDOMParser passes it, and is matched against each
        /// button's stored option value.
        /// </summary>
        public void UpdateDisplayValue(string Value)
        {
            foreach (NGRadioButtonEmbedded item in icontRadioContainer.Items)
            {
               if (item.StoredItem.Value == Value)
               {
                   item.IsChecked = true;
                   break;
               }
            }
        }



/// --------------------------------Dependency Propties------------------------
        public Parameter CurrentObject
        {
            get { return (Parameter)GetValue(CurrentObjectProperty); }
            set { SetValue(CurrentObjectProperty, value); }
        }

        public static readonly DependencyProperty CurrentObjectProperty =
            DependencyProperty.Register("CurrentObject", typeof(Parameter), typeof(NGRadioList),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.None, new PropertyChangedCallback(CurrentObjectPropertyChanged)));


        private static void CurrentObjectPropertyChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs e)
        {
            NGRadioList ngrl = depObj as NGRadioList;
            if (ngrl != null)
            {

                // A " ^" after the title marks a parameter whose current value differs from its
                // default.
                if (ngrl.CurrentObject.DefaultValue.Value == ngrl.CurrentObject.CurrentValue.Value)
                {
                    ngrl.tbkElementLabel.Text = ngrl.CurrentObject.Title;
                }
                else
                {
                    ngrl.tbkElementLabel.Text = ngrl.CurrentObject.Title + " ^";
                }
                
                // Description must not be null, because Trim is called on it without a check.
                if (ngrl.CurrentObject.Description.Trim().Length != 0)
                {
                    ngrl.icontRadioContainer.ToolTip = ngrl.CurrentObject.Description;
                }
                 else
                {
                     ngrl.icontRadioContainer.ToolTip = null;
                }
                 

            }

        }

        public int SelectedIndex
        {
            get { return (int)GetValue(SelectedIndexProperty); }
            set { SetValue(SelectedIndexProperty, value); }
        }

        public static readonly DependencyProperty SelectedIndexProperty =
           DependencyProperty.Register("SelectedIndex", typeof(int), typeof(NGRadioList),
           new FrameworkPropertyMetadata(-1, FrameworkPropertyMetadataOptions.None, new PropertyChangedCallback(SelectedIndexPropertyChanged)));

        /// <summary>
        /// Nothing runs here. SelectedIndex changes only record the index.
        /// </summary>
        private static void SelectedIndexPropertyChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs e)
        {
           
        }

        public NGSolutionGlobals.ParameterValue SelectedItem
        {
            get { return (NGSolutionGlobals.ParameterValue)GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register("SelectedItem", typeof(NGSolutionGlobals.ParameterValue), typeof(NGRadioList),
            new UIPropertyMetadata(null));

/// -------------------------End of Dependency Propties------------------------

        //Build a Radio Button from a value and add it to the list
        public void AddRadioOption(NGSolutionGlobals.ParameterValue item,int loopcount)
        {
            icontRadioContainer.Items.Add(BuildRadioButton(item,loopcount));
        }

        /// <summary>
        /// Each dependent panel is keyed by its ToolTip, which must equal the caption of the radio
        /// button that shows it. The panel starts collapsed when no option is selected yet, since it
        /// then belongs to an option before the current one, or when the selected caption differs.
        /// </summary>
        public void LoadDependetns(StackPanel dependents, string caption)
        {
            if (SelectedIndex < 0 || caption != ((icontRadioContainer.Items[SelectedIndex] as NGRadioButtonEmbedded).Content.ToString()))
            {
                dependents.Visibility = Visibility.Collapsed;
            }
            
            dependents.ToolTip = caption;
            spReadioListDependents.Children.Add(dependents);
        }

        /// <summary>
        /// The button is checked when the option's value equals the parameter's current value. That
        /// button's index becomes SelectedIndex while the list is being built.
        /// </summary>
        private NGRadioButtonEmbedded BuildRadioButton(NGSolutionGlobals.ParameterValue NewItem,int Index)
        {
            NGRadioButtonEmbedded TempRadioButton = new NGRadioButtonEmbedded();
            
            TempRadioButton.Content = NewItem.Caption;

                if (NewItem.Value == CurrentObject.CurrentValue.Value)
                {
                    TempRadioButton.IsChecked = true;
                }
                else
                {
                    TempRadioButton.IsChecked = false;
                }

            // The handler is attached after IsChecked is set, so the initial selection raises no
            // change event.
            TempRadioButton.Checked += new System.Windows.RoutedEventHandler(TempRadioButton_Checked);
            
            // Set default SelectedIndex index if it is currently the selected value
            if(TempRadioButton.IsChecked == true)
            { 
                SelectedIndex = Index; 
            }

            TempRadioButton.Margin = new Thickness(0, 0, 0, 3);
            TempRadioButton.FocusVisualStyle = null;
            // Tag holds the position within the list, and the Checked handler uses it to index
            // ParaValues.Values.
            TempRadioButton.Tag = Index;
            TempRadioButton.StoredItem = NewItem;
            
            return TempRadioButton;
        }

        // When a RadioButton is clicked, set the current index
        void TempRadioButton_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            // groupCount ends as the position of the current value in ParaValues. For example,
            // values "0","1","2" with current "1" give 1. With no match it ends at Count-1.
            int groupCount = -1;
            NGRadioButtonEmbedded rb = sender as NGRadioButtonEmbedded;

            this.SelectedItem = rb.StoredItem;
            this.SelectedIndex = System.Convert.ToInt32(rb.Tag);
            for (int i = 0; i < spReadioListDependents.Children.Count; i++)
            {
                
                // Every child of the dependents panel must be a StackPanel with a non-null
                // ToolTip, or this line throws.
                if((spReadioListDependents.Children[i] as StackPanel).ToolTip.ToString() == rb.Content.ToString())
                {
                    spReadioListDependents.Children[i].Visibility = Visibility.Visible;
                }
                else
                {
                    spReadioListDependents.Children[i].Visibility = Visibility.Collapsed;
                }
            }
            

            // The old value is read from CurrentValue before the event is raised, because
            // listeners may change it.
            foreach (ParameterValue item in CurrentObject.ParaValues.Values)
            {
                groupCount++;
                if (item.Value.Equals(CurrentObject.CurrentValue.Value))
                {
                    break;
                }
            }

         	if (groupCount >= 0 && CurrentObject.ParaValues.Count > 0)
            {
                ParameterValue[] TempValues = new ParameterValue[CurrentObject.ParaValues.Count];
                // Dictionary order is taken to match the order in which the buttons were added, so
                // Tag indexes line up with these positions.
                CurrentObject.ParaValues.Values.CopyTo(TempValues, 0);

                // The old value is CurrentValue itself, so one that matches no option is reported
                // as it is rather than as the last option.
                RaiseDynamicRoutedEvent(CurrentObject.CurrentValue.Value, TempValues[this.SelectedIndex].Value);

                if (CurrentObject.DefaultValue.Value == CurrentObject.CurrentValue.Value)
                {
                    tbkElementLabel.Text = CurrentObject.Title;
                }
                else
                {
                    tbkElementLabel.Text = CurrentObject.Title + " ^";
                }

            }
            else
            {
                // An empty ParaValues reaches this point.
                throw new ApplicationException("Radio list data currupted error");
            }

        }

        public void ResetToDefault()
        {
            // The default value is matched against each button's stored option value. Checking
            // that button raises the change event while CurrentValue still holds the old value,
            // so the event reports it as the previous value; the default is stored after.
            string DefaultValue = CurrentObject.DefaultValue.Value;

            foreach (NGRadioButtonEmbedded item in icontRadioContainer.Items)
            {
                if (item.StoredItem.Value == DefaultValue)
                {
                    item.IsChecked = true;
                    break;
                }
            }
            CurrentObject.SetCurrentValue(CurrentObject.DefaultValue);
            
        }

        /// <summary>
        /// The event bubbles as PrimaryRoutedEvent and carries the parameter ID with the old and
        /// new strings for handlers further up the tree.
        /// </summary>
        private void RaiseDynamicRoutedEvent(string OldValue, string NewValue)
        {
            NGDynamicRoutedEventArgs args = new NGDynamicRoutedEventArgs();
            args.NewValue = NewValue;
            args.PreviousValue = OldValue;
            args.ParamID = this.CurrentObject.ID;
            args.RoutedEvent = MasterDynamicEvents.PrimaryRoutedEvent;
            this.RaiseEvent(args);
        }
     
    }
}
