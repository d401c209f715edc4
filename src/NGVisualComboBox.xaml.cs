/*
 * Shows one settings section at a time, chosen from a combo box. Item 0 of the combo is a caption,
 * and item n selects the panel at child index n-1 of spVisualComboBoxItems, so the two lists must
 * grow in step. AddItem collapses each new panel and appends its caption, adding " ^" when
 * IsDefaultSettings finds any control inside that differs from its default. That check walks
 * nested StackPanels and Expander content. UpdateFactroyDefaultStatus re-checks the selected
 * section's marker after a short dispatcher delay. The enable and disable methods set every
 * standard check box and refresh each section's marker.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace NGCompositeControls
{
    public partial class NGVisualComboBox : UserControl
    {
        /// <summary>
        /// Stays null until the first UpdateFactroyDefaultStatus call; after that one timer is
        /// reused.
        /// </summary>
        private System.Windows.Threading.DispatcherTimer _Timer;

        public NGVisualComboBox()
        {
            InitializeComponent();
            CreateHelpBinder();          
        }

        /// <summary>
        /// Adds the caption as item 0 and selects it, which collapses every section panel.
        /// </summary>
        public void SetDeafultCaption(string caption)
        {
            // Item 0 must be a caption for the rule that combo item n shows panel n-1 to hold.
            comDisplayValues.Items.Add(caption);
            comDisplayValues.SelectedIndex = 0;
        }

        public void AddItem(string caption, UIElement controls)
        {
            // When no caption has been added yet, the label text becomes item 0. This keeps the
            // offset of one: after it, AddItem("Audio", p) gives items [label, "Audio"] and
            // children [p].
            if (comDisplayValues.Items.Count == 0)
            {
                comDisplayValues.Items.Add(tbkElementLabel.Text);
                comDisplayValues.SelectedIndex = 0;
            }

            // New sections start hidden; only the selection handler makes one visible.
            controls.Visibility = Visibility.Collapsed;

            // The controls must be a StackPanel. Any other type gives null to IsDefaultSettings,
            // and reading Children from null throws.
            if (IsDefaultSettings(controls as StackPanel))
            {
                comDisplayValues.Items.Add(caption);
            }
            else
            {
                comDisplayValues.Items.Add(caption + " ^");
            }
            // The caption is added before the panel so that the caption's index is the panel's
            // index plus one.
            spVisualComboBoxItems.Children.Add(controls);
        }

        private void comDisplayValues_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Hides every section first, so at most one is visible after the handler runs.
            for (int i = 0; i < spVisualComboBoxItems.Children.Count; i++)
            {
                spVisualComboBoxItems.Children[i].Visibility = Visibility.Collapsed;
            }

            // Index 0 (the caption) or -1 (no selection) leaves all sections hidden. Selecting
            // index 2 shows child 1.
            if (comDisplayValues.SelectedIndex > 0)
            {
                spVisualComboBoxItems.Children[comDisplayValues.SelectedIndex - 1].Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Nothing is checked immediately: the tick runs on the dispatcher about 100 ms after
        /// Start.
        /// </summary>
        public void UpdateFactroyDefaultStatus()
        {
            if (_Timer == null)
            {
                _Timer = new System.Windows.Threading.DispatcherTimer();
                _Timer.Interval = TimeSpan.FromMilliseconds(100);
                _Timer.Tick += new EventHandler(_Timer_Tick);
            }

            _Timer.Start();
        }

        private void _Timer_Tick(object sender, EventArgs e)
        {
            // Stopping the timer first makes each Start give a single tick.
            _Timer.Stop();
            int selectedIndex = comDisplayValues.SelectedIndex;
            if (comDisplayValues.SelectedIndex > 0)
            {
                RefreshFactoryDefaultStatus(comDisplayValues.SelectedIndex - 1);
                // Replacing a caption in Items can drop the combo's selection, so the saved index
                // is set back to keep the same section shown.
                comDisplayValues.SelectedIndex = selectedIndex;
            }
        }

        /// <summary>
        /// The index is a panel's child index; its caption is combo item index+1. The marker is
        /// only added when missing and only removed when present, so repeated calls change nothing
        /// further.
        /// </summary>
        private void RefreshFactoryDefaultStatus(int index)
        {
            if (IsDefaultSettings(spVisualComboBoxItems.Children[index] as StackPanel))
            {
                if (comDisplayValues.Items[index + 1].ToString().EndsWith(" ^"))
                {
                    // Drops the two characters " ^": "Audio ^" becomes "Audio".
                    comDisplayValues.Items[index + 1] = comDisplayValues.Items[index + 1].ToString().Substring(0, comDisplayValues.Items[index + 1].ToString().Length - 2);
                }
            }
            else
            {
                if (!comDisplayValues.Items[index + 1].ToString().EndsWith(" ^"))
                {
                    comDisplayValues.Items[index + 1] = comDisplayValues.Items[index + 1].ToString() + " ^";
                }
            }
        }

        /// <summary>
        /// Returns false as soon as any control in the tree differs from its default. A panel with
        /// no children, or with only children of types not listed here, such as header TextBlocks,
        /// returns true.
        /// </summary>
        private bool IsDefaultSettings(StackPanel container)
        {
            for (int i = 0; i < container.Children.Count; i++)
            {
                // Children are matched on their runtime type name. A type whose name ends in
                // "StackPanel" is searched recursively.
                if (container.Children[i].GetType().ToString().EndsWith("StackPanel"))
                {
                    if (!IsDefaultSettings(container.Children[i] as StackPanel))
                    {
                        return false;
                    }
                }
                else if (container.Children[i].GetType().ToString().EndsWith("System.Windows.Controls.Expander"))
                {
                    // For an expander, only its Content is searched, and that content must be a
                    // StackPanel.
                    if (!IsDefaultSettings((container.Children[i] as Expander).Content as StackPanel))
                    {
                        return false;
                    }
                }
                else
                {
                    // Matching uses exact full type names, so a subclass of one of these controls
                    // has a different name and is skipped.
                    switch (container.Children[i].GetType().ToString())
                    {
                        case "NGCompositeControls.NGCheckBoxExtended":
                            if ((container.Children[i] as NGCheckBoxExtended).CurrentObject.CurrentValue.Value != (container.Children[i] as NGCheckBoxExtended).CurrentObject.DefaultValue.Value)
                            {
                                return false;
                            }
                            break;
                        case "NGCompositeControls.NGCheckBoxStandard":
                            if ((container.Children[i] as NGCheckBoxStandard).CurrentObject.CurrentValue.Value != (container.Children[i] as NGCheckBoxStandard).CurrentObject.DefaultValue.Value)
                            {
                                return false;
                            }
                            break;
                        case "NGCompositeControls.NGComboBox":
                            if ((container.Children[i] as NGComboBox).CurrentObject.CurrentValue.Value != (container.Children[i] as NGComboBox).CurrentObject.DefaultValue.Value)
                            {
                                return false;
                            }
                            break;
                        case "NGCompositeControls.NGRadioList":
                            if ((container.Children[i] as NGRadioList).CurrentObject.CurrentValue.Value != (container.Children[i] as NGRadioList).CurrentObject.DefaultValue.Value)
                            {
                                return false;
                            }
                            break;
                        case "NGCompositeControls.NGRangeBox":
                            if ((container.Children[i] as NGRangeBox).CurrentObject.CurrentValue.Value != (container.Children[i] as NGRangeBox).CurrentObject.DefaultValue.Value)
                            {
                                return false;
                            }
                            break;
                        case "NGCompositeControls.NGTextBox":
                            if ((container.Children[i] as NGTextBox).CurrentObject.CurrentValue.Value != (container.Children[i] as NGTextBox).CurrentObject.DefaultValue.Value)
                            {
                                return false;
                            }
                            break;
                        case "NGCompositeControls.NGCodeLengthBox":
                            // This control reports its own default state instead of comparing one
                            // CurrentValue with one DefaultValue.
                            if (!(container.Children[i] as NGCodeLengthBox).IsFactoryDefaults())
                            {
                                return false;
                            }
                            break;
                    }
                }
            }
            return true;
        }

        public void DisableAllCheckBoxes()
        {
            // Saves the selection before any caption is rewritten, so it can be restored after
            // ToggleTicks.
            int selectedIndex = comDisplayValues.SelectedIndex;
            ToggleTicks(spVisualComboBoxItems, false);
            comDisplayValues.SelectedIndex = selectedIndex;
        }

        
        public void EnableAllCheckBoxes()
        {
            // Setting ticks rewrites captions too, so the selection is put back the same way.
            int selectedIndex = comDisplayValues.SelectedIndex;
            ToggleTicks(spVisualComboBoxItems, true);
            comDisplayValues.SelectedIndex = selectedIndex;
        }

        /// <summary>
        /// Checks each NGCheckBoxStandard found in nested StackPanels when isEnabled, and unchecks it
        /// otherwise. Expander content is not entered.
        /// </summary>
        private void ToggleTicks(StackPanel container, bool isEnabled)
        {
            for (int i = 0; i < container.Children.Count; i++)
            {
                if (container.Children[i].GetType().ToString().EndsWith("StackPanel"))
                {
                    ToggleTicks(container.Children[i] as StackPanel, isEnabled);
                    // Only at the top level is i a section index, so only there is the section's
                    // caption refreshed after its ticks change.
                    if (container == spVisualComboBoxItems)
                    {
                        RefreshFactoryDefaultStatus(i);
                    }
                }
                else if (container.Children[i].GetType().ToString().EndsWith("NGCompositeControls.NGCheckBoxStandard"))
                {
                    // Check or Uncheck is called on every box found, whatever its current state.
                    if (isEnabled)
                    {
                        (container.Children[i] as NGCheckBoxStandard).Check();
                    }
                    else
                    {
                        (container.Children[i] as NGCheckBoxStandard).Uncheck();
                    }
                }
            }
        }

        private void CreateHelpBinder()
        {
        }
    }
}
