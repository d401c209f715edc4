/*
 * Builds WPF controls for configuration parameters and wraps groups of them in containers.
 * CreateConfigControl reads a parameter's UIType and hands the parameter by ref to one of several
 * private factories. Each factory builds the matching NG control, names it with a type prefix plus
 * the parameter ID, and tags it with that ID. CreateGroupContainer takes a group and a StackPanel
 * of controls that are already built, and picks a container from the group's UIType; the header
 * and paragraph helpers supply the TextBlocks that some of those containers show. The nested
 * classes pair a header and section type with element lists, and a main group refers to one
 * optional group and one hidden group.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using NGSolutionGlobals;
 
namespace NGCompositeControls
{
    /// <summary>
    /// An instance works as a factory: every Create method returns new WPF elements or adds them to
    /// a panel it is given, and the dictionary is the only state the instance keeps.
    /// </summary>
    public class NGUIElement : UIElement
    {
        /// <summary>
        /// Keyed by int and handed out as this same instance through NGUIElements, so anything a
        /// caller adds to it changes this object's state.
        /// </summary>
        private Dictionary<int, UIElement> _NGUIElements;
        private int _ElementCount;

        public NGUIElement()
        {
            _NGUIElements = new Dictionary<int, UIElement>();
            _ElementCount = 0;
            GenerateEventHandlers();

        }

        /// <summary>
        /// Returns the live dictionary, not a copy.
        /// </summary>
        public Dictionary<int, UIElement> NGUIElements
        {
            get { return _NGUIElements; }
        }

        #region NG Control Templates

        //Create a checkbox
        
        private UIElement CreateNGCheckBox(ref NGSolutionGlobals.Parameter parameter)
        {
            // Every control factory follows this pattern: build with the parameter passed by ref,
            // set Name to a prefix plus the trimmed ID, and set Tag to the raw ID. An ID of 12
            // gives the name "chk12", and Tag holds 12 so the ID can be read back without parsing
            // the name.
            NGCheckBoxStandard ctrl_NGCheckbox = new NGCheckBoxStandard(ref parameter);
            ctrl_NGCheckbox.Name = "chk" + parameter.ID.ToString().Trim();
            ctrl_NGCheckbox.Tag = parameter.ID;
            return ctrl_NGCheckbox;
        }

        private UIElement CreateNGCheckBoxEx(ref NGSolutionGlobals.Parameter parameter)
        {
            NGCheckBoxExtended ctrl_NGCheckboxEx = new NGCheckBoxExtended(ref parameter);
            // The "chkex" prefix keeps this name apart from a standard check box with the same ID:
            // ID 5 gives "chkex5" here and "chk5" there.
            ctrl_NGCheckboxEx.Name = "chkex" + parameter.ID.ToString().Trim();
            ctrl_NGCheckboxEx.Tag = parameter.ID;
            return ctrl_NGCheckboxEx;
        }

        private UIElement CreateNGDisplayHeader(string DisplayValue)
        {
            NGDisplayHeader ctrl_DisplayHeader = new NGDisplayHeader(DisplayValue);
            // Every character a WPF Name cannot hold, such as a space, hyphen or colon, is removed:
            // "Main Settings: A-B" gives "headMainSettingsAB".
            ctrl_DisplayHeader.Name = "head" + System.Text.RegularExpressions.Regex.Replace(DisplayValue, @"\W", "");
            return ctrl_DisplayHeader;
        }

        //Create a Textbox
        private UIElement CreateNGTextBox(ref NGSolutionGlobals.Parameter parameter)
        {
            NGTextBox ctrl_NGTextBox = new NGTextBox(ref parameter);
            ctrl_NGTextBox.Name = "txt" + parameter.ID.ToString().Trim();
            ctrl_NGTextBox.Tag = parameter.ID;
            return ctrl_NGTextBox;
        }

        //Create a ComboBox
        private UIElement CreateNGComboBox(ref NGSolutionGlobals.Parameter parameter)
        {
            NGComboBox ctrl_NGCombo = new NGComboBox(ref parameter);
            ctrl_NGCombo.Name = "cmb" + parameter.ID.ToString().Trim();
            ctrl_NGCombo.Tag = parameter.ID;
            return ctrl_NGCombo;
        }

        //Create a RadioButton list
        private UIElement CreateNGRadioButtonList(ref NGSolutionGlobals.Parameter parameter)
        {
            NGRadioList ctrl_NGRadioList = new NGRadioList(ref parameter);
            ctrl_NGRadioList.Name = "rad" + parameter.ID.ToString().Trim();
            ctrl_NGRadioList.Tag = parameter.ID;
            return ctrl_NGRadioList;
        }

        //Create a RangeBox

        private UIElement CreateNGRangeBox(ref NGSolutionGlobals.Parameter parameter)
        {
            NGRangeBox ctrl_NGRangeBox = new NGRangeBox(ref parameter);
            // Range boxes take the "spn" prefix, so ID 3 gives "spn3".
            ctrl_NGRangeBox.Name = "spn" + parameter.ID.ToString().Trim();
            ctrl_NGRangeBox.Tag = parameter.ID;
            return ctrl_NGRangeBox;
        }

        //Create an NGListbox
        private UIElement CreateNGListBox(ref NGSolutionGlobals.Parameter parameter)
        {
            NGListBox ctrl_NGListBox = new NGListBox(ref parameter);
            ctrl_NGListBox.Name = "lst" + parameter.ID.ToString().Trim();
            ctrl_NGListBox.Tag = parameter.ID;
            return ctrl_NGListBox;
        }

        /// <summary>
        /// The UIType is upper-cased before matching, so "Combo", "combo" and "COMBO" all pick the
        /// same branch. A null UIType throws when ToUpper is called, before any case is reached.
        /// </summary>
        public UIElement CreateConfigControl(NGSolutionGlobals.Parameter parameter)
        {
            UIElement CurrentElement;

            switch (parameter.UIType.ToUpper())
            {
                case "TEXT"               :
                    CurrentElement = CreateNGTextBox(ref parameter);
                    break;
                case "TICK"     :
                    CurrentElement = CreateNGCheckBox(ref parameter);
                    break;
                case "TICKEX":
                    CurrentElement = CreateNGCheckBoxEx(ref parameter);
                    break;
                case "COMBO"     :
                    CurrentElement = CreateNGComboBox(ref parameter);
                    break;
                // COMBOEDIT goes to the same NGComboBox factory as COMBO, and nothing in this
                // method tells the two apart.
                case "COMBOEDIT":
                    CurrentElement = CreateNGComboBox(ref parameter);
                    break;
                case "RADIOLIST":
                    CurrentElement = CreateNGRadioButtonList(ref parameter);
                    break;
                case "RANGE"    :
                    CurrentElement = CreateNGRangeBox(ref parameter);
                    break;
                case "LIST"     :
                    CurrentElement = CreateNGListBox(ref parameter);
                    break;
                // Any unrecognised type, and the empty string, falls through to a text box. For
                // example, "" stays "" after ToUpper and matches no case.
                default         :
                    CurrentElement = CreateNGTextBox(ref parameter);
                    break;
            }
            return CurrentElement;
        }


        #endregion

        #region NG Headers and Container Creators

        /// <summary>
        /// Returns a TextBlock with FontSize 12, in device-independent units, and Heavy weight.
        /// Group containers use it for titles.
        /// </summary>
        public UIElement CreateHeader(string title)
        {
            TextBlock tbkHeader = new TextBlock();
            tbkHeader.FontSize = 12;
            tbkHeader.FontWeight = FontWeights.Heavy;
            tbkHeader.Text = title;
            return tbkHeader;
        }

        public UIElement CreateParagraph(string content)
        {
            TextBlock tbkHeader = new TextBlock();
            tbkHeader.Text = content;
            return tbkHeader;
        }


        /// <summary>
        /// Appends to the given panel. If header.Item is not a string, the as-cast passes null as
        /// the title.
        /// </summary>
        public void CreateHeader(ParameterItem header, ref StackPanel container)
        {
            container.Children.Add(this.CreateHeader(header.Item as string));
        }

        public void CreateParagraph(ParameterItem paragraph, ref StackPanel container)
        {
            container.Children.Add(this.CreateParagraph(paragraph.Item as string));
        }

        private void GenerateEventHandlers()
        {
        }

        private void BuildElementEventBubbles(UIElement GeneratedElement)
        {
        }

        /// <summary>
        /// The controls panel becomes a child or the content of the result, and a WPF element can
        /// have only one logical parent. So the same panel cannot be passed to two containers. In
        /// the expander cases this method also changes the caller's panel by setting its Margin.
        /// </summary>
        public UIElement CreateGroupContainer(ParameterGroup group, StackPanel controls)
        {
            UIElement ctrl_Group;

            switch (group.UIType.ToUpper())
            {
                case "DEFAULT":
                    StackPanel ctrl_StackPanel = new StackPanel();

                    // Only the exact text "false", after trimming, hides the title or description.
                    // "False" or any other value shows it.
                    if (group.StyleDict["show-title"].Trim() != "false")
                        ctrl_StackPanel.Children.Add(this.CreateHeader(group.Title));

                    if (group.StyleDict["show-desc"].Trim() != "false")
                        ctrl_StackPanel.Children.Add(this.CreateParagraph(group.Description));

                    ctrl_StackPanel.Children.Add(controls);

                    ctrl_Group = ctrl_StackPanel;
                    break;

                case "EXPANDER-OPEN":
                    System.Windows.Controls.Expander ctrl_Expander = new System.Windows.Controls.Expander();
                    ctrl_Expander.Header = group.Title;
                    ctrl_Expander.IsExpanded = true;

                    // Indents the section 25 units from the left inside the expander.
                    controls.Margin = new Thickness(25, 0, 0, 0);

                    ctrl_Expander.Content = controls;

                    ctrl_Group = ctrl_Expander;
                    break;

                case "EXPANDER-CLOSE":
                    System.Windows.Controls.Expander ctrl_Expander2 = new System.Windows.Controls.Expander();
                    ctrl_Expander2.Header = group.Title;
                    ctrl_Expander2.IsExpanded = false;

                    controls.Margin = new Thickness(25,0,0,0);

                    ctrl_Expander2.Content = controls;

                    ctrl_Group = ctrl_Expander2;
                    break;

                // A HIDDEN group stays laid out and visible. Setting IsEnabled to false blocks
                // input to the panel and everything inside it.
                case "HIDDEN":
                    StackPanel ctrl_HiddenStackPanel = new StackPanel();

                    if (group.StyleDict["show-title"].Trim() != "false")
                        ctrl_HiddenStackPanel.Children.Add(this.CreateHeader(group.Title));

                    if (group.StyleDict["show-desc"].Trim() != "false")
                        ctrl_HiddenStackPanel.Children.Add(this.CreateParagraph(group.Description));
                   
                    ctrl_HiddenStackPanel.IsEnabled = false;

                    ctrl_HiddenStackPanel.Children.Add(controls);

                    ctrl_Group = ctrl_HiddenStackPanel;
                    break;

                case "GROUPBOX":
                    GroupBox ctrl_GroupBox = new GroupBox();

                    // A group box checks only the title option; the group's description is never
                    // shown in this case.
                    if (group.StyleDict["show-title"].Trim() != "false")
                        ctrl_GroupBox.Header = this.CreateHeader(group.Title);

                    ctrl_GroupBox.Content = controls;

                    ctrl_Group = ctrl_GroupBox;
                    break;

                // The controls panel is not placed in the visual combo. Sections are added to it
                // through NGVisualComboBox.AddItem.
                case "VISUAL-COMBO":

                    NGVisualComboBox combo = new NGVisualComboBox();

                    // A title that is empty or only whitespace collapses the whole combo.
                    if (group.Title.Trim().Length > 0)
                    {
                        combo.tbkElementLabel.Text = group.Title;
                    }
                    else
                    {
                        combo.Visibility = System.Windows.Visibility.Collapsed;
                    }
                    
                    // Runs even when the title is empty, so the combo always has an item 0 and
                    // AddItem will not insert the label text as a second caption.
                    combo.SetDeafultCaption(group.Title);
                    ctrl_Group = combo;

                    break;

                // Neither the title nor the controls panel is used here. Stretch lets the control
                // fill the vertical space its parent gives it.
                case "MASTER-DETAIL":
                    NGMasterDetail detail = new NGMasterDetail();
                    detail.VerticalAlignment = VerticalAlignment.Stretch;
                    ctrl_Group = detail;
                    break;

                // Builds the same layout as the DEFAULT case.
                default:
                    StackPanel ctrl_DefaultStackPanel = new StackPanel();
                    if (group.StyleDict["show-title"].Trim() != "false")
                        ctrl_DefaultStackPanel.Children.Add(this.CreateHeader(group.Title));

                    if (group.StyleDict["show-desc"].Trim() != "false")
                        ctrl_DefaultStackPanel.Children.Add(this.CreateParagraph(group.Description));

                    ctrl_DefaultStackPanel.Children.Add(controls);

                    ctrl_Group = ctrl_DefaultStackPanel;
                    break;
            }

            return ctrl_Group;
        }

        #endregion

        // Settings page related objects

        public class GenericSettingsGroup
        {
            /// <summary>
            /// Holds the values given to the constructor, which replaces the field initialisers.
            /// </summary>
            public string HeaderValue = string.Empty;
            public string SectionType = string.Empty;
            public List<UIElement> Items = new List<UIElement>();
            public GenericSettingsOptionalGroup OptionalStack;
            public GenericSettingsHiddenGroup HiddenStack;

            /// <summary>
            /// Items becomes the caller's own list, so later changes to that list show here.
            /// Passing null leaves Items null even though the field starts with an empty list.
            /// </summary>
            public GenericSettingsGroup(string HeaderValue, string SectionType, List<UIElement> Items, GenericSettingsOptionalGroup OptionsGroup, GenericSettingsHiddenGroup HiddenGroup)
            {
                this.HeaderValue = HeaderValue;
                this.SectionType = SectionType;
                this.Items = Items;
                this.OptionalStack = OptionsGroup;
                this.HiddenStack = HiddenGroup;
            }
        }

        /// <summary>
        /// Has the same shape as GenericSettingsGroup but no sub-groups. Its constructor keeps the
        /// caller's list in the same way.
        /// </summary>
        public class GenericSettingsOptionalGroup
        {
            public string HeaderValue = string.Empty;
            public string SectionType = string.Empty;
            public List<UIElement> Items = new List<UIElement>();
            public GenericSettingsOptionalGroup(string HeaderValue, string SectionType, List<UIElement> Items)
            {
                this.HeaderValue = HeaderValue;
                this.SectionType = SectionType;
                this.Items = Items;
            }
        }

        /// <summary>
        /// Has the same shape as GenericSettingsOptionalGroup; a GenericSettingsGroup refers to one
        /// of these as its HiddenStack.
        /// </summary>
        public class GenericSettingsHiddenGroup
        {
            public string HeaderValue = string.Empty;
            public string SectionType = string.Empty;
            public List<UIElement> Items = new List<UIElement>();
            public GenericSettingsHiddenGroup(string HeaderValue, string SectionType, List<UIElement> Items)
            {
                this.HeaderValue = HeaderValue;
                this.SectionType = SectionType;
                this.Items = Items;
            }
        }

    }
}
