/*
 * Shows and hides an animated busy indicator, driven by the IsBusy dependency property. A change
 * to IsBusy reaches IsBusyPropertyChanged, which calls StartAnimation or StopAnimation. Both
 * methods do their work through Dispatcher.Invoke, so a background thread can call them while the
 * storyboard, visibility and tooltip are still changed on the UI thread. The caller blocks until
 * that work is done.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Media.Animation;

namespace NGCompositeControls
{
    /// <summary>
    /// Animated indicator shown while the application is busy.
    /// </summary>
	public partial class NGBusyIndicator : UserControl 
	{
        public NGBusyIndicator()
        {
            
			this.InitializeComponent();
            // The control starts hidden and becomes visible only when StartAnimation runs.
            this.Visibility = Visibility.Hidden;
        }

        public void StartAnimation()
        {
            // Begin is called with isControllable set to true, which lets the later Stop(this) on
            // the same storyboard halt it.
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate()
            {
                (this.FindResource("GetBusyAnimation") as Storyboard).Begin(this, true);
                this.Visibility = Visibility.Visible;
                this.ToolTip = "Discovering scanners...";
            }));

        }
        public void StopAnimation()
        {
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate()
            {
                (this.FindResource("GetBusyAnimation") as Storyboard).Stop(this);
                this.ToolTip = "Ready/idle";
                this.Visibility = Visibility.Hidden;
            }));

        }

        #region DEPENDENCY PROP INITIALIZATIONS
        /// Is Busy Dependency property
        public bool IsBusy
        {
            get { return (bool)GetValue(IsBusyProperty); }
            set { SetValue(IsBusyProperty, value); }
        }

        public static readonly DependencyProperty IsBusyProperty =
            DependencyProperty.Register("IsBusy", typeof(bool), typeof(NGBusyIndicator),
            new FrameworkPropertyMetadata(default(bool), FrameworkPropertyMetadataOptions.None, new PropertyChangedCallback(IsBusyPropertyChanged)));


        /// <summary>
        /// Dependency properties call this only when the value really changes, so setting IsBusy to
        /// true twice starts the animation once.
        /// </summary>
        private static void IsBusyPropertyChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs e)
        {
           
            NGBusyIndicator ngBusyOjb = depObj as NGBusyIndicator;
            if(ngBusyOjb != null)
            {
                if (ngBusyOjb.IsBusy)
                {
                    ngBusyOjb.StartAnimation();
                }

                else
                {
                    ngBusyOjb.StopAnimation();
                }
                
            }
        }

        #endregion DEPENDENCY PROP INITIALIZATIONS

	}
}
