using System;
using System.Windows;
using System.Windows.Markup;
using System.ComponentModel;
using System.Windows.Media;
using System.Threading;
using System.Windows.Controls;

namespace NGCompositeControls
{
    /// <summary>
    /// Custom TextBlock to display tooltips when the text content is trimmed
    /// </summary>
    [Description("Custom TextBlock to display tooltips when the text content is trimmed")]
    public class NGTextBlock : TextBlock
    {
        public NGTextBlock()
        {
            this.SizeChanged += new SizeChangedEventHandler(NGTextBlock_SizeChanged);
        }

        /// <summary>
        /// A new Text is checked as a resize is, since a fixed width raises no SizeChanged.
        /// </summary>
        static NGTextBlock()
        {
            TextProperty.OverrideMetadata(typeof(NGTextBlock), new FrameworkPropertyMetadata(
                delegate(DependencyObject depObj, DependencyPropertyChangedEventArgs e) { (depObj as NGTextBlock).NGTextBlock_SizeChanged(depObj, null); }));
        }

        /// <summary>
        /// Shows the full text as tooltip while it does not fit and clears it otherwise. Widths are
        /// compared rounded to two decimals. The check runs on size changes and on Text changes.
        /// </summary>
        void NGTextBlock_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (this.IsTextTrimmed())
                this.ToolTip = this.Text;
            else
                this.ToolTip = null;
        }

        /// <summary>
        /// Custom method to check if the textblock is trimmed
        /// </summary>
        public bool IsTextTrimmed()
        {
            //Create Typeface object
            Typeface typeface = new Typeface(this.FontFamily, this.FontStyle, this.FontWeight, this.FontStretch);
            //Create Formtexted of the text object
            FormattedText ft = new FormattedText(this.Text,
                                                    Thread.CurrentThread.CurrentCulture,
                                                    this.FlowDirection,
                                                    typeface,
                                                    this.FontSize,
                                                    this.Foreground);

            //return true if the text is wider than the control
            return Math.Round(ft.Width, 2) > Math.Round(this.ActualWidth, 2);
        }
    }
}
