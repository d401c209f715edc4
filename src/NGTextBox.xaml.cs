/*
 * Edits a Parameter's text value in a TextBox, which a regular expression can constrain. Assigning
 * CurrentObject fills in the text, label, tooltip and inline help. On load, a pattern stored in
 * ParaValues under the FileNameValidationRegex key becomes RegString. Each text change is matched
 * against RegString. A match raises PrimaryRoutedEvent with the old CurrentValue and the new text,
 * and restores normal styling. A mismatch puts CurrentValue back and shows the inline help in bold
 * red.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Markup;
using NGSolutionGlobals;
using System.Text.RegularExpressions;
using System.Windows.Media;

namespace NGCompositeControls
{
    /// <summary>
    /// The text box class representes the UI and logic of the customized NGCompound text control
    /// </summary>
    public partial class NGTextBox : UserControl
    {
        private bool IsValidated = false;
        /// <summary>
        /// RegString stays empty until load, or for good when there is no pattern. An empty pattern
        /// matches any string, so every change is then accepted.
        /// </summary>
        private string RegString = string.Empty;

        public NGTextBox(ref NGSolutionGlobals.Parameter CreatingObject)
        {
            InitializeComponent();
            this.CurrentObject = CreatingObject;

            this.Loaded += new RoutedEventHandler(NGTextBox_Loaded);
        }

        void NGTextBox_Loaded(object sender, RoutedEventArgs e)
        {
            // The pattern sits in ParaValues under the name FileNameValidationRegex as its
            // key.
            if (this.CurrentObject.ParaValues.ContainsKey(NGSolutionGlobals.GlobalEnumerations.FileNameValidationRegex))
            {
                this.IsValidated = true;
                // Regex.Match finds the pattern anywhere in the text unless it is anchored with ^
                // and $. For example, the pattern [a-z]+ accepts "ab!" because "ab" matches.
                this.RegString = this.CurrentObject.ParaValues[NGSolutionGlobals.GlobalEnumerations.FileNameValidationRegex].Value;
            }
        }


        public void UpdateDisplayValue(string Value)
        {
            this.txtDisplayValue.Text = Value;
        }

        #region DEPENDENCY PROPERTY
        public Parameter CurrentObject
        {
            get { return (Parameter)GetValue(CurrentObjectProperty); }
            set { SetValue(CurrentObjectProperty, value); }
        }

        public static readonly DependencyProperty CurrentObjectProperty =
            DependencyProperty.Register("CurrentObject", typeof(Parameter), typeof(NGTextBox),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.None, new PropertyChangedCallback(CurrentObjectPropertyChanged)));


        private static void CurrentObjectPropertyChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs e)
        {
            NGTextBox ngtObj = depObj as NGTextBox;
            if (ngtObj != null)
            {
                ngtObj.txtDisplayValue.Text = ngtObj.CurrentObject.CurrentValue.Value;
                ngtObj.tbkElementLabel.Text = ngtObj.CurrentObject.Title;

                //Check if properties are present before showing them
                if (ngtObj.CurrentObject.Description.Trim().Length != 0)
                {
                    ngtObj.txtDisplayValue.ToolTip = ngtObj.CurrentObject.Description;
                }
                else
                {
                    ngtObj.txtDisplayValue.ToolTip = null;
                }

                //Check if properties are present before showing them; an earlier object's help is
                //hidden first
                ngtObj.tbkInlineHelp.Visibility = Visibility.Collapsed;
                if (ngtObj.CurrentObject.InlineInfo != null)
                {
                    if (ngtObj.CurrentObject.InlineInfo.Trim().Length > 0)
                    {
                        ngtObj.tbkInlineHelp.Visibility = Visibility.Visible;
                        ngtObj.tbkInlineHelp.Text = ngtObj.CurrentObject.InlineInfo;
                    }

                }
            }
        }

        #endregion

        /// <summary>
        /// Resets to default.
        /// </summary>
        public void ResetToDefault()
        {
            // The text is shown before the default is stored, so any change event raised by the
            // new text reports the old CurrentValue as the previous value.
            this.txtDisplayValue.Text = this.CurrentObject.DefaultValue.Value;
            this.CurrentObject.SetCurrentValue(CurrentObject.DefaultValue);
        }


        /// <summary>
        /// Raises the dynamic routed event.
        /// </summary>
        /// <param name="OldValue">The old value.</param>
        /// <param name="NewValue">The new value.</param>
        private void RaiseDynamicRoutedEvent(string OldValue, string NewValue)
        {
            NGDynamicRoutedEventArgs args = new NGDynamicRoutedEventArgs();
            args.NewValue = NewValue;
            args.PreviousValue = OldValue;
            args.ParamID = this.CurrentObject.ID;
            args.RoutedEvent = MasterDynamicEvents.PrimaryRoutedEvent;
            this.RaiseEvent(args);
        }

        private void txtDisplayValue_TextChanged(object sender, TextChangedEventArgs e)
        {
           
                // The whole current text is matched on every change. An invalid pattern in
                // RegString makes Regex.Match throw ArgumentException.
                Match m = Regex.Match(this.txtDisplayValue.Text, this.RegString);
                
                if (m.Success)
                {
                    // This is read before the event is raised, because listeners may replace
                    // CurrentValue.
                    string OldValue = this.CurrentObject.CurrentValue.Value;
                    
                        this.RaiseDynamicRoutedEvent(OldValue, this.txtDisplayValue.Text);
                        this.txtDisplayValue.FontWeight = FontWeights.Normal;
                        this.tbkInlineHelp.Foreground = new SolidColorBrush(Colors.Black);
                        this.tbkInlineHelp.FontWeight = FontWeights.Normal;
                   
                    
                }
                else
                {
                    // The caret is saved before Text is replaced, because replacing Text moves it.
                    // It is then stepped back one place. For example, a rejected character typed
                    // at index 4 leaves the caret at 5, and it is restored to 4, where the
                    // character was typed.
                    int CaretPosition = ((TextBox)sender).CaretIndex;
                    ((TextBox)sender).Text = this.CurrentObject.CurrentValue.Value;
                    if (CaretPosition > 0)
                    {
                        CaretPosition--;
                    }
                    ((TextBox)sender).CaretIndex = CaretPosition;
                    // The red, bold help marks the rejection. It stays until a later matching text
                    // sets it back to black and normal weight.
                    this.tbkInlineHelp.Foreground = new SolidColorBrush(Colors.Red);
                    this.tbkInlineHelp.FontWeight = FontWeights.Bold;
                }
           
        }
    }
}
