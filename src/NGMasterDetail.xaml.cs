using System.Windows;
using System.Windows.Controls;

namespace NGCompositeControls
{
    /// <summary>
    /// A list of captions on the left that scrolls the matching group of controls on the right into view
    /// </summary>
    public partial class NGMasterDetail : UserControl
    {
        public NGMasterDetail()
        {
            InitializeComponent();

        }

        public void SetVerticalLineVisibility(Visibility visibility)
        {
            bdVerticalLine.Visibility = visibility;
        }
        public void SetTopLeftMargin(double top, double left)
        {
            //Give it the same margins as the right side scrollviewer
            spLeft.Margin = new Thickness(left,top, 0, 0);
            bdVerticalLine.Margin = new Thickness(0, top, 2,  0);
            spRight.Margin = new Thickness(0, top, 0, 0);
        }
        public void SetLeftColumnWidth(double width)
        {
            LayoutRoot.ColumnDefinitions[0].Width = new GridLength(width);
        }
        public void SetBottomPageFillerHeight(double height)
        {
            this.rctBottomFiller.Height = height;
        }
        /// <summary>
        /// Adds a new item to the top block of controls
        /// </summary>
        /// <param name="caption"></param>
        /// <param name="controls"></param>
        public void AddItem(string caption, StackPanel controls)
        {
            ComboBoxItem cbItem;
            TextBlock header;
            //Add the caption/buttonObject to the stackPanel and wrap it in a grid
            cbItem = new ComboBoxItem();
            cbItem.Content = CreateLink(caption);
            cbItem.Style = this.FindResource("LeftLinkStyle") as Style;
            this.comDisplayValues.Items.Add(cbItem);

            // The 24 bottom margin must match the 24 added per block in
            // comDisplayValues_SelectionChanged, or scrolling lands off target.
            controls.Margin = new Thickness(0, 0, 0, 24);
            header = CreateGroupHeader(caption);
            // The header is placed first in the supplied panel, so the caller's panel is changed.
            controls.Children.Insert(0, header);
            this.spVisualComboBoxItems.Children.Add(controls);
        }

        /// <summary>
        /// Clears both lists together so captions and blocks keep matching indices.
        /// </summary>
        public void Clear()
        {
            comDisplayValues.Items.Clear();
            spVisualComboBoxItems.Children.Clear();
        }

        /// <summary>
        /// Create a TextBlock link to put in the ComboBoxItem
        /// </summary>
        /// <param name="caption">The text</param>
        /// <returns>The textblock</returns>
        private TextBlock CreateLink(string caption)
        {
            TextBlock link = new TextBlock();
            link.Text = caption;
            link.HorizontalAlignment = HorizontalAlignment.Left;
            // Keeps the link inside the 150-wide left column, wrapping longer captions.
            link.MaxWidth = 115;
            link.TextWrapping = TextWrapping.Wrap;

            return link;
        }


        /// <summary>
        /// Create a TextBlock Header to put in the right panel
        /// </summary>
        /// <param name="caption">The text</param>
        /// <returns>The textblock</returns>
        private TextBlock CreateGroupHeader(string caption)
        {
            TextBlock header = new TextBlock();

            header.Text = caption;
            header.FontSize = 16;
            header.HorizontalAlignment = HorizontalAlignment.Left;
            header.Margin = new Thickness( 0, 0, 0, 14);
            header.FontWeight = FontWeights.Bold;

            return header;
        }

        private void comDisplayValues_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            //Scroll to the top of the selected item
            double yPos = 0;

            // Index -1 means nothing selected, e.g. after Clear, so no scrolling happens.
            if (comDisplayValues.SelectedIndex > -1)
            {
                if (comDisplayValues.SelectedIndex == 0)//It is the first one so just scrol to top
                {
                    this.svContent.ScrollToTop();
                }
                else
                {
                    // Offset is the sum of heights of all earlier blocks plus their 24 margins;
                    // e.g. blocks of 200 and 100 give 348 for the third caption. Header and top
                    // margin of the right panel are not counted.
                    for (int index = 0; index < comDisplayValues.SelectedIndex; index++)
                    {
                        yPos += (spVisualComboBoxItems.Children[index] as StackPanel).ActualHeight + 24;//Margin of 24 
                        this.svContent.ScrollToVerticalOffset(yPos);
                    }
                }
            }
        }
        private delegate void OnPageDownDelegate();
        private void PageUp()
        {
            this.spVisualComboBoxItems.LineUp();
        }
        private void PageDown()
        {
            this.spVisualComboBoxItems.LineDown();
        }
    }
}
