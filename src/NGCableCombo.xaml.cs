/*
 * A drop-down of cable pictures. AddItem builds an NGCableComboItem, adds it to the wpCableImages
 * panel and hooks its SelectCable to cbItem_SelectCable. That handler hides the panel and passes
 * the group name and title on to this control's own SelectCable subscribers. The button toggles
 * the panel, and items can be dimmed to 0.7 opacity and disabled, or restored, by position or by
 * caption.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace NGCompositeControls
{
    public partial class NGCableCombo : UserControl
    {

        #region constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public NGCableCombo()
        {
            InitializeComponent();
            // The panel's children from the markup are cleared, so positions used by EnableItem
            // and DisbaleItem count only items added through AddItem, in the order they were
            // added.
            wpCableImages.Children.Clear();
        }
        #endregion

        public delegate void SelectCableDelegate(string groupname, string title);
        /// <summary>
        /// Backing field for SelectCable; its add and remove accessors change it under a lock on
        /// the control.
        /// </summary>
        event SelectCableDelegate _selectCable;

        public event SelectCableDelegate SelectCable
        {
            //Common and thread safe usage
            add
            {
                lock (this)
                { _selectCable += value; }
            }
            remove
            {
                lock (this)
                { _selectCable -= value; }
            }
        }

        public void DisbaleItem(int index)
        {
            // An index outside 0 to Count-1 is ignored rather than throwing; with 3 items, index 3
            // does nothing.
            if ((index >= 0) && (index < wpCableImages.Children.Count))
            {

                (wpCableImages.Children[index] as NGCableComboItem).Opacity = 0.7;
                (wpCableImages.Children[index] as NGCableComboItem).IsEnabled = false;
            }

        }


        public void EnableItem(int index)
        {
            if ((index >= 0) && (index < wpCableImages.Children.Count))
            {
                (wpCableImages.Children[index] as NGCableComboItem).Opacity = 1;
                (wpCableImages.Children[index] as NGCableComboItem).IsEnabled = true;
            }
        }

        public void DisbaleItem(string cablename)
        {
            for (int i = 0; i < wpCableImages.Children.Count; i++)
            {
                // Both captions are upper-cased before comparing, so "hdmi" matches "HDMI", and
                // every item with that caption is disabled, not just the first.
                if ((wpCableImages.Children[i] as NGCableComboItem).tbkCaption.Text.ToUpper().Equals(cablename.ToUpper()))
                {
                    (wpCableImages.Children[i] as NGCableComboItem).Opacity = 0.7;
                    (wpCableImages.Children[i] as NGCableComboItem).IsEnabled = false;
                }
            }
        }


        public void EnableItem(string cablename)
        {
            for (int i = 0; i < wpCableImages.Children.Count; i++)
            {
                // Uses the same case-insensitive match as DisbaleItem, so all items with that
                // caption return to full opacity.
                if ((wpCableImages.Children[i] as NGCableComboItem).tbkCaption.Text.ToUpper().Equals(cablename.ToUpper()))
                {
                    (wpCableImages.Children[i] as NGCableComboItem).Opacity = 1;
                    (wpCableImages.Children[i] as NGCableComboItem).IsEnabled = true;
                }
            }
        }
        /// <summary>
        /// Adding new cable item
        /// </summary>
        /// <param name="name">group name of the cable</param>
        /// <param name="title">title of the cable</param>
        /// <param name="picture">picture of the cable</param>
        public void AddItem(string name, string title, System.Windows.Media.Imaging.BitmapSource picture)
        {
            NGCableComboItem newItem = new NGCableComboItem(name, title, picture);
            if (newItem != null)
            {
                // Routing each item's pick through cbItem_SelectCable lets subscribers on this
                // control hear every item's selection.
                newItem.SelectCable += new NGCableComboItem.SelectCableDelegate(cbItem_SelectCable);
                wpCableImages.Children.Add(newItem);

            }
        }

        void cbItem_SelectCable(string groupname, string title)
        {
            // The panel is hidden before subscribers run, so a handler that reopens it keeps it
            // open. With no subscriber the pick only hides the panel.
            wpCableImages.Visibility = Visibility.Hidden;
            if (_selectCable != null)
            {
                _selectCable(groupname, title);
            }
        }

        private void btnCableCombo_Click(object sender, RoutedEventArgs e)
        {
            // Any state other than Visible, including Collapsed, makes the panel Visible on the
            // next click.
            if (wpCableImages.Visibility == Visibility.Visible)
            {
                wpCableImages.Visibility = Visibility.Hidden;
            }
            else
            {
                wpCableImages.Visibility = Visibility.Visible;
            }
        }



    }
}
