/*
 * Shows a busy animation while IsBusy is true. Each change of the property calls StartAnimation or
 * StopAnimation, which begin or stop the GetBusyAnimation storyboard and switch the control's
 * visibility and tooltip. Both methods run their work through Dispatcher.Invoke, so callers on a
 * background thread can use them directly.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace NGCompositeControls
{
    public partial class NGDialogBusyIndicator : UserControl
    {
        #region Constructor

        public NGDialogBusyIndicator()
        {
            InitializeComponent();

            // Starts hidden like NGBusyIndicator, since IsBusy starts false; setting it to true
            // starts the animation.
            this.Visibility = System.Windows.Visibility.Hidden;
        }

        #endregion Constructor

        #region Public Methods

        /// <summary>
        /// Dispatcher.Invoke blocks the caller until the UI thread has run the delegate.
        /// FindResource throws if GetBusyAnimation cannot be found. Passing isControllable as true
        /// is what lets Stop(this) in StopAnimation halt this storyboard later.
        /// </summary>
        public void StartAnimation()
        {
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(
            delegate()
            {
                var sb = this.FindResource("GetBusyAnimation") as Storyboard;
                sb.Begin(this, true);

                //Busy Indicator related
                this.Visibility = System.Windows.Visibility.Visible;
                this.ToolTip = "Background operation is in progress. Please wait...";
            }
            ));
        }

        public void StopAnimation()
        {
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(
            delegate()
            {
                var sb = this.FindResource("GetBusyAnimation") as Storyboard;
                sb.Stop(this);

                //Busy Indicator related
                this.ToolTip = "Ready/idle";
                this.Visibility = System.Windows.Visibility.Hidden;
            }
            ));
        }

        #region DP

        public bool IsBusy
        {
           get { return (bool)GetValue(IsBusyProperty);}
           set { SetValue(IsBusyProperty, value);}
        }

       /// <summary>
       /// The default is false, so setting IsBusy to false before it was ever true changes nothing
       /// and runs no callback. The control then stays hidden, as the constructor left it.
       /// </summary>
       public static readonly DependencyProperty IsBusyProperty =
            DependencyProperty.Register("IsBusy", typeof(bool), typeof(NGDialogBusyIndicator), 
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.None, IsBusyPropertyChanged));

       /// <summary>
       /// Each change of IsBusy starts or stops the animation and sets the visibility and tooltip.
       /// </summary>
       private static void IsBusyPropertyChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs e)
       {
           NGDialogBusyIndicator dialogBusyIndicator = depObj as NGDialogBusyIndicator;
           if (dialogBusyIndicator != null)
           {
               if(dialogBusyIndicator.IsBusy)
                   dialogBusyIndicator.StartAnimation();
               else
                   dialogBusyIndicator.StopAnimation();
           }
       }
       #endregion DP

       #endregion
    }
}
