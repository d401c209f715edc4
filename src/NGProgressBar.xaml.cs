/*
 * Wraps a WPF ProgressBar, fixed to the range 0 to 100, with a percentage label, and switches the
 * bar's style once the value passes a critical point. Setting Value clamps the input and stores
 * it, then pushes the bar value, label text and style through the bar's Dispatcher. CriticalPoint
 * only stores its number, so a new critical point shows on the next Value set. The Value and
 * CriticalPoint dependency properties forward changes to these instance properties through their
 * callbacks.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace NGCompositeControls
{
    public partial class NGProgressBar : UserControl
    {
        #region Attached Properties
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.RegisterAttached("Value", typeof(int), typeof(NGProgressBar),
            new UIPropertyMetadata(ValueChanged));

        public static readonly DependencyProperty CriticalPointProperty =
            DependencyProperty.RegisterAttached("CriticalPoint", typeof(int), typeof(NGProgressBar),
            new UIPropertyMetadata(CriticalPointChanged));

        public int GetValue(DependencyObject obj)
        {
            return (int)obj.GetValue(ValueProperty);
        }

        public static void SetValue(DependencyObject obj, int value)
        {
            obj.SetValue(ValueProperty, value);
        }

        /// <summary>
        /// Casts the target to NGProgressBar, so setting this property on any other type throws
        /// InvalidCastException; CriticalPointChanged does the same.
        /// </summary>
        private static void ValueChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            NGProgressBar control = (NGProgressBar)obj;            
            control.Value = (int)e.NewValue;
        }


        public int GetCriticalPoint(DependencyObject obj)
        {
            return (int)obj.GetValue(CriticalPointProperty);
        }

        public static void SetCriticalPoint(DependencyObject obj, int value)
        {
            obj.SetValue(CriticalPointProperty, value);
        }

        private static void CriticalPointChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            NGProgressBar control = (NGProgressBar)obj;
            control.CriticalPoint = (int)e.NewValue;
        }

        
        #endregion

        private int progressValue = 0;
        /// <summary>
        /// -1 turns the critical style off, and any value of 0 or more turns it on.
        /// </summary>
        private int criticalPoint = -1;

        public NGProgressBar()
        {
            InitializeComponent();
            progbar.Minimum = 0;
            progbar.Maximum = 100;
        }
        public int Value
        {
            get { return progressValue; }
            set
            {
                progressValue = value;

                // Clamped before the dispatcher call, so the getter returns the clamped value: 130
                // is stored as 100 and -5 as 0.
                if (progressValue < 0) progressValue = 0;
                if (progressValue > 100) progressValue = 100;

                // publish
                this.progbar.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(
                    delegate()
                    {
                        // The delegate runs through Dispatcher.Invoke, which blocks the caller
                        // until the UI thread has applied it, so a worker thread may set Value.
                        this.progbar.Value = progressValue;
                        // The comparison is strict: with CriticalPoint 80, a value of 80 keeps
                        // ProgressBarStyle1 and 81 switches to ProgressBarStyle2.
                        if (criticalPoint > -1 && progressValue > criticalPoint)
                        {
                            this.lblPercentProgress.Content = progressValue.ToString() + "%";
                            this.progbar.Style = this.FindResource("ProgressBarStyle2") as Style;
                        }
                        else
                        {
                            this.lblPercentProgress.Content = progressValue.ToString() + "%";
                            this.progbar.Style = this.FindResource("ProgressBarStyle1") as Style;
                        }
                    }));
            }
        }
        public int CriticalPoint
        {
            get { return criticalPoint; }
            set { criticalPoint = value; }
        }

        private void IndicateCriticalState()
        {
            this.progbar.Foreground = Brushes.Red;
        }



    }
}
