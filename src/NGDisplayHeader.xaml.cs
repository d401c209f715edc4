using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace NGCompositeControls
{
    /// <summary>
    /// Partial class of NGDisplayHeader
    /// Derived from UserControl
    /// contains local functions():void, ResetToDefault():void,
    /// CurrentObjectPropertyChanged():void, constructor NGDisplayHeader()
    /// Members declared: CurrentObjectProperty
    /// </summary>
    public partial class NGDisplayHeader : UserControl
    {

        #region members declaration

        /// <summary>
        /// Load the control header
        /// </summary>
        public static readonly DependencyProperty CurrentObjectProperty = DependencyProperty.Register(
            "CurrentObject", typeof(string), typeof(NGDisplayHeader), new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.None,
                new PropertyChangedCallback(CurrentObjectPropertyChanged)));

        #endregion

        #region constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="DisplayValue">string </param>
        public NGDisplayHeader(string DisplayValue)
        {
            InitializeComponent();
            // Setting this property copies the text into the header, so InitializeComponent has to
            // create the TextBlock before it.
            this.CurrentObject = DisplayValue;
            // Insert code required on object creation below this point.
        }

        #endregion

        #region local functions

        /// <summary>
        /// DependencyProperty object to change the display value
        /// </summary>
        public string CurrentObject
        {
            get
            {
                // Defaults to an empty string rather than null, so a header that is never set
                // shows nothing.
                return (string)GetValue(CurrentObjectProperty);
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
            NGDisplayHeader CurrentNGDisplayHeader = depObj as NGDisplayHeader;
            if (CurrentNGDisplayHeader != null)
            {
                // The header only shows the text; it holds no parameter and raises no change
                // event.
                CurrentNGDisplayHeader.tbkDisplayValue.Text = CurrentNGDisplayHeader.CurrentObject;
            }
        }

        /// <summary>
        /// Resets to default ... do nothing
        /// </summary>
        public void ResetToDefault()
        {
        }

        #endregion



    }
}
