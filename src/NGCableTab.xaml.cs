/*
 * Hosts a cable picker and a three-tab control: tab 0 holds the USB group's parameters, and tabs 1
 * and 2 hold up to two further cables the user picks. AddCable registers each group's parameter
 * panel and title under a group name; picking a cable moves its panel into the next free tab and
 * writes the group name into entry 1 or 2 of the scanner's ConfiguredCables. Close buttons only
 * raise CloseCableTab; the host then calls RemoveCableTab, which resets the group's controls and
 * scanner settings and re-enables the picker item. The two default checkboxes are kept exclusive
 * and mirror the scanner's RebootDefaultCable. SetScanner must be called before the control loads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Media.Imaging;
using NGSolutionGlobals;

namespace NGCompositeControls
{
    /// <summary>
    /// Interaction logic for NGCableTab.xaml
    /// </summary>
    public partial class NGCableTab  : UserControl 
    {
        /// <summary>
        /// Raised by the close buttons with tab index 1 or 2; the subscriber is expected to call
        /// RemoveCableTab with that index to actually close it. With no subscriber a click only
        /// selects the tab.
        /// </summary>
        public delegate void CloseCableTabDelegate(int index);
        public event CloseCableTabDelegate CloseCableTab;

        /// <summary>
        /// Group name to the parameter panel supplied by the caller; that panel is moved into
        /// whichever tab shows the group.
        /// </summary>
        private Dictionary<string, StackPanel> _ParameterGroups = new Dictionary<string, StackPanel>();
        /// <summary>
        /// Group name to title; the picker enables and disables its items by title, so this maps
        /// stored group names back to picker items.
        /// </summary>
        private Dictionary<string, string> _Cables = new Dictionary<string, string>();
        private Scanner _DOMScannerObj;
        /// <summary>
        /// Makes the Loaded handler run its work once, even though Loaded can fire again.
        /// </summary>
        private bool _IsLoaded;
        
        /// <summary>
        /// Occupied tabs, USB tab included; at 3 the whole picker is disabled.
        /// </summary>
        private int _CableCount;

        public NGCableTab()
        {
            InitializeComponent();
            GenerateEventHandlers();
        }

        private void GenerateEventHandlers()
        {
            ucNGCableCombo.SelectCable += new NGCableCombo.SelectCableDelegate(ucNGCableCombo_SelectCable);
            this.Loaded += new RoutedEventHandler(NGCableTab_Loaded);
        }

        /// <summary>
        /// Runs once; cables already configured in the scanner are greyed out in the picker, which
        /// knows them by title. The scanner must be set before the control loads.
        /// </summary>
        private void NGCableTab_Loaded(object sender, RoutedEventArgs e)
        {
            if (!_IsLoaded)
            {
                foreach (string item in _DOMScannerObj.ConfiguredCables.Values)
                {
                    // Values in ConfiguredCables that were never registered through AddCable are
                    // skipped by this lookup.
                    if (_Cables.ContainsKey(item)) { ucNGCableCombo.DisbaleItem(_Cables[item]); }
                }
                
                _IsLoaded = true;
            }
        }

        /// <summary>
        /// True when the title already heads tab 1 or 2, and that tab is selected; picking a cable
        /// already shown therefore only switches to its tab.
        /// </summary>
        private bool IsLoaded(string title)
        {
            if (txtCable2Header.Text == title)
            {
                (ucNGCustomTabControl.Items[1] as TabItem).IsSelected = true;
                return true;
            }
            else if (txtCable3Header.Text == title)
            {
                (ucNGCustomTabControl.Items[2] as TabItem).IsSelected = true;
                return true;
            }
            else { return false; }
        }

        /// <summary>
        /// Only a reference is stored; this control writes ConfiguredCables and RebootDefaultCable
        /// on that shared scanner directly.
        /// </summary>
        public void SetScanner(ref Scanner scanner)
        {
            _DOMScannerObj = scanner;
        }

        public void AddCable(string groupname, string grouptitle, BitmapSource picture, StackPanel controls)
        {
            if (_ParameterGroups != null)
            {
                //Set the default names for the cable if its been previously configured
                if (groupname == null || groupname.Length < 1 || _ParameterGroups.Keys.Contains(groupname))
                {
                    // A missing or repeated name is replaced by a count-based name, e.g. with two
                    // groups registered it becomes "groupName2"; the replaced name is also what
                    // the picker receives.
                    groupname = "groupName" + _ParameterGroups.Count.ToString();
                }

                _ParameterGroups.Add(groupname, controls);
                _Cables.Add(groupname, grouptitle);
            }

            ucNGCableCombo.AddItem(groupname, grouptitle, picture);

            //Load USB tab 1
            if (grouptitle.ToUpper().Equals("USB"))
            {
                LoadUSBTab(groupname, grouptitle);
            }
        }

        /// <summary>
        /// Replays the stored selections through the normal pick path: entry 1 lands in tab 1, then
        /// entry 2 finds tab 1 visible and lands in tab 2. Each pick selects its own tab, so tab 0
        /// is reselected at the end.
        /// </summary>
        public void LoadConfiguredCableSettings()
        {
            if (_ParameterGroups.Keys.Contains(_DOMScannerObj.ConfiguredCables[1]))
            {
                ucNGCableCombo_SelectCable(_DOMScannerObj.ConfiguredCables[1], _Cables[_DOMScannerObj.ConfiguredCables[1]]);
                if (_DOMScannerObj.RebootDefaultCable.ToUpper().Equals(_DOMScannerObj.ConfiguredCables[1].ToUpper()))
                {
                    // The Checked handler writes this group name back into RebootDefaultCable and
                    // clears the other box.
                    chkSetAsDefault1.IsChecked = true;
                    chkSetAsDefault2.IsChecked = false;
                }
            }

            if (_ParameterGroups.Keys.Contains(_DOMScannerObj.ConfiguredCables[2]))
            {
                ucNGCableCombo_SelectCable(_DOMScannerObj.ConfiguredCables[2], _Cables[_DOMScannerObj.ConfiguredCables[2]]);
                if (_DOMScannerObj.RebootDefaultCable.ToUpper().Equals(_DOMScannerObj.ConfiguredCables[2].ToUpper()))
                {
                    // Unchecking box 1 first may clear RebootDefaultCable through its Unchecked
                    // handler; checking box 2 afterwards writes the group name back, so this order
                    // leaves the scanner value intact.
                    chkSetAsDefault1.IsChecked = false;
                    chkSetAsDefault2.IsChecked = true;
                }
            }

            ucNGCustomTabControl.SelectedIndex = 0;
        }

        /// <summary>
        /// Replaces whatever tab 0 showed and greys out the USB item so it cannot also be picked
        /// into tab 1 or 2.
        /// </summary>
        private void LoadUSBTab(string groupname, string grouptitle)
        {
            spCable1Parameters.Children.Clear();
            spCable1Parameters.Children.Add (_ParameterGroups[groupname]);
            ucNGCableCombo.DisbaleItem(grouptitle);
            _CableCount ++;
        }

        private void ucNGCableCombo_SelectCable(string groupname, string title)
        {
            // Picks of a title already shown, or of an unregistered group, only switch tabs or do
            // nothing.
            if (!IsLoaded(title))
            {
                if (_ParameterGroups.Keys.Contains(groupname))
                {
                    // The four visibility combinations of tabs 1 and 2 decide the target: both
                    // shown refuses, none shown fills tab 1, only tab 1 fills tab 2, and only tab
                    // 2 shifts that cable to tab 1 so the new one takes tab 2.
                    if (((ucNGCustomTabControl.Items[1] as TabItem).Visibility == Visibility.Visible) && ((ucNGCustomTabControl.Items[2] as TabItem).Visibility == Visibility.Visible))
                    {
                        MessageBox.Show("Only three cable types can be configured at a once.");
                    }
                    else if ((ucNGCustomTabControl.Items[1] as TabItem).Visibility == Visibility.Collapsed && (ucNGCustomTabControl.Items[2] as TabItem).Visibility == Visibility.Collapsed)
                    {
                        ShowSecondConfiguration(groupname, title);
                        _CableCount ++;
                    }
                    else if ((ucNGCustomTabControl.Items[1] as TabItem).Visibility == Visibility.Visible && (ucNGCustomTabControl.Items[2] as TabItem).Visibility == Visibility.Collapsed)
                    {
                        ShowThirdConfiguration(groupname, title);
                        _CableCount ++;
                    }
                    else if ((ucNGCustomTabControl.Items[1] as TabItem).Visibility == Visibility.Collapsed && (ucNGCustomTabControl.Items[2] as TabItem).Visibility == Visibility.Visible)
                    {
                        ShowSecondAndThirdConfigurations(groupname, title);
                        _CableCount ++;
                    }

                    // Example: USB loaded makes 1, the first pick 2, the second pick 3, which
                    // disables the picker until a tab is removed.
                    if (_CableCount == 3)
                    {
                        ucNGCableCombo.IsEnabled = false;
                        ucNGCableCombo.Opacity = 0.5;
                    }
                }
            }
        }

        private void ShowSecondConfiguration(string groupname, string title)
        {
            spCable2Parameters.Children.Add(_ParameterGroups[groupname]);
            (ucNGCustomTabControl.Items[1] as TabItem).Visibility = Visibility.Visible;
            (ucNGCustomTabControl.Items[1] as TabItem).IsSelected = true;
            txtCable2Header.Text = title;
            txtCable2Header.ToolTip = title;
            // The group name kept in Tag is what removal and the default checkboxes read back.
            txtCable2Header.Tag = groupname;
            _DOMScannerObj.ConfiguredCables[1] = groupname;
            // A freshly filled tab never starts as the reboot default.
            chkSetAsDefault1.IsChecked = false;
        }

        private void ShowThirdConfiguration(string groupname, string title)
        {
            spCable3Parameters.Children.Add(_ParameterGroups[groupname]);
            (ucNGCustomTabControl.Items[2] as TabItem).Visibility = Visibility.Visible;
            (ucNGCustomTabControl.Items[2] as TabItem).IsSelected = true;
            txtCable3Header.Text = title;
            txtCable3Header.ToolTip = title;
            txtCable3Header.Tag = groupname;
            _DOMScannerObj.ConfiguredCables[2] = groupname;
            chkSetAsDefault2.IsChecked = false;
            // Both headers are narrowed while both tabs show; removing either tab widens the other
            // back to 250.
            txtCable2Header.MaxWidth = 100;
            txtCable3Header.MaxWidth = 100;
        }

        private void ShowSecondAndThirdConfigurations(string groupname, string title)
        {
            spCable3Parameters.Children.Clear();
            // Reads tab 2's group from the header Tag before that Tag is overwritten further down.
            spCable2Parameters.Children.Add(_ParameterGroups[txtCable3Header.Tag.ToString()]);
            spCable3Parameters.Children.Add(_ParameterGroups[groupname]);
            (ucNGCustomTabControl.Items[1] as TabItem).Visibility = Visibility.Visible;
            (ucNGCustomTabControl.Items[1] as TabItem).IsSelected = true;
            (ucNGCustomTabControl.Items[2] as TabItem).Visibility = Visibility.Visible;
            (ucNGCustomTabControl.Items[2] as TabItem).IsSelected = true;
            string title2 = txtCable3Header.Text;
            string groupname2 = txtCable3Header.Tag.ToString();
            // Saved before the boxes are cleared, so the default flag can follow the cable that
            // moves from tab 2 to tab 1.
            bool chkSetAsDefaultState = chkSetAsDefault2.IsChecked.Value;
            chkSetAsDefault1.IsChecked = false;
            chkSetAsDefault2.IsChecked = false;
            txtCable3Header.Text = title;
            txtCable3Header.Tag = groupname;
            txtCable3Header.MaxWidth = 100;
            txtCable2Header.Text = title2;
            txtCable2Header.Tag = groupname2;
            txtCable2Header.MaxWidth = 100;
            _DOMScannerObj.ConfiguredCables[1] = groupname2;
            _DOMScannerObj.ConfiguredCables[2] = groupname;
            txtCable2Header.ToolTip = title2;
            txtCable3Header.ToolTip = title;
            if (chkSetAsDefaultState)
            {
                chkSetAsDefault1.IsChecked = true;
                _DOMScannerObj.RebootDefaultCable = groupname2;
            }
        }

        private void ucNGCustomTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ToggleVisualsOnSelect();
        }

        private void ToggleVisualsOnSelect()
        {
            ((ucNGCustomTabControl.Items[1] as TabItem).Header as StackPanel).Children[0].Visibility = Visibility.Collapsed;
            ((ucNGCustomTabControl.Items[1] as TabItem).Header as StackPanel).Children[3].Visibility = Visibility.Collapsed;

            // Only the selected tab's caption gets TabHeaderStyleSelected. Tab 1's caption is
            // child 1 of its header, tabs 0 and 2 use child 0; tab 1's children 0 and 3 are hidden
            // above and shown again only in the cases below.
            if (ucNGCustomTabControl.SelectedIndex == 0)
            {
                (((ucNGCustomTabControl.Items[0] as TabItem).Header as StackPanel).Children[0] as TextBlock).Style = (Style)this.Resources["TabHeaderStyleSelected"];
                (((ucNGCustomTabControl.Items[1] as TabItem).Header as StackPanel).Children[1] as TextBlock).Style = (Style)this.Resources["TabHeaderStyle"];
                (((ucNGCustomTabControl.Items[2] as TabItem).Header as StackPanel).Children[0] as TextBlock).Style = (Style)this.Resources["TabHeaderStyle"];
                if ((ucNGCustomTabControl.Items[2] as TabItem).Visibility == Visibility.Visible)
                {
                    ((ucNGCustomTabControl.Items[1] as TabItem).Header as StackPanel).Children[3].Visibility = Visibility.Visible;
                }
            }
            if (ucNGCustomTabControl.SelectedIndex == 1)
            {
                (((ucNGCustomTabControl.Items[0] as TabItem).Header as StackPanel).Children[0] as TextBlock).Style = (Style)this.Resources["TabHeaderStyle"];
                (((ucNGCustomTabControl.Items[1] as TabItem).Header as StackPanel).Children[1] as TextBlock).Style = (Style)this.Resources["TabHeaderStyleSelected"];
                (((ucNGCustomTabControl.Items[2] as TabItem).Header as StackPanel).Children[0] as TextBlock).Style = (Style)this.Resources["TabHeaderStyle"];
            }
            if (ucNGCustomTabControl.SelectedIndex == 2)
            {
                (((ucNGCustomTabControl.Items[0] as TabItem).Header as StackPanel).Children[0] as TextBlock).Style = (Style)this.Resources["TabHeaderStyle"];
                (((ucNGCustomTabControl.Items[1] as TabItem).Header as StackPanel).Children[1] as TextBlock).Style = (Style)this.Resources["TabHeaderStyle"];
                (((ucNGCustomTabControl.Items[2] as TabItem).Header as StackPanel).Children[0] as TextBlock).Style = (Style)this.Resources["TabHeaderStyleSelected"];
                ((ucNGCustomTabControl.Items[1] as TabItem).Header as StackPanel).Children[0].Visibility = Visibility.Visible;
            }
        }

        private void btnCloseTab2_Click(object sender, RoutedEventArgs e)
        {
            // Selecting the tab first shows the user which cable is about to be closed, even when
            // no subscriber removes it.
            ucNGCustomTabControl.SelectedIndex = 1;
            if (CloseCableTab != null) { CloseCableTab(1); }
        }

        private void RemoveCableTab2()
        {
            // Reads entry 1 for the scanner reset and the control reset before it is cleared on
            // the next line.
            _DOMScannerObj.SetGroupSettingsToDefault(_DOMScannerObj.ConfiguredCables[1]);
            ResetUIElements(_ParameterGroups[_DOMScannerObj.ConfiguredCables[1]]);
            _DOMScannerObj.ConfiguredCables[1] = "";

            if (chkSetAsDefault1.IsChecked.Value)
            {
                // Unchecking clears RebootDefaultCable; checking box 2 then makes tab 2's group
                // the default, so a default survives the removal while another tab remains.
                chkSetAsDefault1.IsChecked = false;
                if ((ucNGCustomTabControl.Items[2] as TabItem).Visibility == Visibility.Visible)
                {
                    chkSetAsDefault2.IsChecked = true;
                }
            }

            (ucNGCustomTabControl.Items[1] as TabItem).Visibility = Visibility.Collapsed;
            // Uses the header text before it is cleared, since picker items are re-enabled by
            // title.
            ucNGCableCombo.EnableItem(txtCable2Header.Text);
            spCable2Parameters.Children.Clear();
            txtCable2Header.Text = "";
            txtCable2Header.Tag = null;
            txtCable2Header.ToolTip = null;
            txtCable3Header.MaxWidth = 250;
            ucNGCustomTabControl.SelectedIndex = 0;
            // The count is now below 3, so a picker disabled by the limit is turned back on.
            _CableCount --;
            if (!ucNGCableCombo.IsEnabled)
            {
                ucNGCableCombo.IsEnabled = true;
                ucNGCableCombo.Opacity = 1.0;
            }
        }

        private void btnCloseTab3_Click(object sender, RoutedEventArgs e)
        {
            ucNGCustomTabControl.SelectedIndex = 2;
            if (CloseCableTab != null) { CloseCableTab(2); }
        }

        private void RemoveCableTab3()
        {
            _DOMScannerObj.SetGroupSettingsToDefault(_DOMScannerObj.ConfiguredCables[2]);
            ResetUIElements(_ParameterGroups[_DOMScannerObj.ConfiguredCables[2]]);
            _DOMScannerObj.ConfiguredCables[2] = "";

            //If the first config dialog is closed reset it aswell
            if ((ucNGCustomTabControl.Items[1] as TabItem).Visibility == Visibility.Collapsed)
            {
                // When tab 1 is already hidden, entry 1 is reset and cleared as well.
                _DOMScannerObj.SetGroupSettingsToDefault(_DOMScannerObj.ConfiguredCables[1]);
                _DOMScannerObj.ConfiguredCables[1] = "";
            }

            if (chkSetAsDefault2.IsChecked.Value)
            {
                // As with tab 1, the default passes to tab 1's group when that tab is still shown.
                chkSetAsDefault2.IsChecked = false;
                if ((ucNGCustomTabControl.Items[1] as TabItem).Visibility == Visibility.Visible)
                {
                    chkSetAsDefault1.IsChecked = true;
                }
            }

            (ucNGCustomTabControl.Items[2] as TabItem).Visibility = Visibility.Collapsed;
            ucNGCableCombo.EnableItem(txtCable3Header.Text);
            spCable3Parameters.Children.Clear();
            txtCable3Header.Text = "";
            txtCable3Header.ToolTip = null;
            txtCable3Header.Tag = null;
            txtCable2Header.MaxWidth = 250;
            ucNGCustomTabControl.SelectedIndex = 0;
            _CableCount--;
            if (!ucNGCableCombo.IsEnabled)
            {
                ucNGCableCombo.IsEnabled = true;
                ucNGCableCombo.Opacity = 1.0;
            }
        }

        public void RemoveCableTab(int index)
        {
            // Index 1 closes the first extra tab and 2 the second; any other index does nothing.
            if (index == 1)
            {
                RemoveCableTab2();
            }
            else if (index == 2)
            {
                RemoveCableTab3();
            }
        }

        /// <summary>
        /// Walks the panel recursively and resets each known NG control to its default. Types are
        /// matched by the end of their full name; an Expander is collapsed and its content, taken
        /// as a StackPanel, is walked too. Example: an Expander holding NGTextBoxes is closed, then
        /// each text box is reset.
        /// </summary>
        private void ResetUIElements(StackPanel controlstack)
        {
            foreach (UIElement control in controlstack.Children)
            {
                if (control.GetType().ToString().EndsWith("NGTextBox"))
                {
                    (control as NGTextBox).ResetToDefault();
                }
                else if (control.GetType().ToString().EndsWith("NGCheckBoxStandard"))
                {
                    (control as NGCheckBoxStandard).ResetToDefault();
                }
                else if (control.GetType().ToString().EndsWith("NGCheckBoxExtended"))
                {
                    (control as NGCheckBoxExtended).ResetToDefault();
                }
                else if (control.GetType().ToString().EndsWith("NGComboBox"))
                {
                    (control as NGComboBox).ResetToDefault();
                }
                else if (control.GetType().ToString().EndsWith("NGListBox"))
                {
                    (control as NGListBox).ResetToDefault();
                }
                else if (control.GetType().ToString().EndsWith("NGRadioList"))
                {
                    (control as NGRadioList).ResetToDefault();
                }
                else if (control.GetType().ToString().EndsWith("NGRangeBox"))
                {
                    (control as NGRangeBox).ResetToDefault();
                }
                else if (control.GetType().ToString().EndsWith("Expander"))
                {
                    (control as Expander).IsExpanded = false;
                    ResetUIElements((control as Expander).Content as StackPanel);
                }
                else if (control.GetType().ToString().EndsWith("StackPanel"))
                {
                    ResetUIElements(control as StackPanel);
                }
            }
        }

        private void chkSetAsDefault1_Unchecked(object sender, RoutedEventArgs e)
        {
            _DOMScannerObj.RebootDefaultCable = "";
            txtCable2Header.FontWeight = FontWeights.Normal;
        }

        private void chkSetAsDefault1_Checked(object sender, RoutedEventArgs e)
        {
            txtCable2Header.FontWeight = FontWeights.Heavy;
            // With no cable in the tab the header still turns heavy, but the scanner is not
            // touched.
            if (txtCable2Header.Tag != null)
            {
                // The other box is unchecked first because its Unchecked handler empties
                // RebootDefaultCable; the following line then sets the value that stays.
                chkSetAsDefault2.IsChecked = false;
                _DOMScannerObj.RebootDefaultCable = txtCable2Header.Tag.ToString();
            }
        }

        private void chkSetAsDefault2_Unchecked(object sender, RoutedEventArgs e)
        {
            // Unchecking always clears the scanner default, even when the other box is checked
            // straight afterwards.
            _DOMScannerObj.RebootDefaultCable = "";
            txtCable3Header.FontWeight = FontWeights.Normal;
        }

        private void chkSetAsDefault2_Checked(object sender, RoutedEventArgs e)
        {
            txtCable3Header.FontWeight = FontWeights.Heavy;
            if (txtCable3Header.Tag != null)
            {
                // Same order as box 1: clear the other box, then write this tab's group as the
                // default.
                chkSetAsDefault1.IsChecked = false;
                _DOMScannerObj.RebootDefaultCable = txtCable3Header.Tag.ToString();
            }
        }
    }
}
