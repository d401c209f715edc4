/*
 * Builds WPF controls from a tree of ParameterItem nodes and keeps the parameter controls it
 * creates, so their displayed values can later be refreshed or reset. DOMParser walks a list
 * recursively. Groups become nested StackPanels laid out by their UIType, headers and paragraphs
 * go to the NGUIElement factory, and parameters go to CreateParameter. CreateParameter adds each
 * control to its panel and stores it in _UIElementsDictionary under the parameter ID.
 * UpdateUIElements and ResetToDefaults reach only controls that a build has stored, so they must
 * run after one. Only the NGMasterDetail overload clears that dictionary before building.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;
using NGSolutionGlobals;
namespace NGCompositeControls
{
    public class NGDOMParser
    {
        /// <summary>
        /// Factory that creates the group containers, headers, paragraphs and parameter controls;
        /// this one instance serves the whole tree and every recursive call.
        /// </summary>
        private NGUIElement _UIElementsObj;
        /// <summary>
        /// Registry of parameter controls keyed by parameter ID, filled only by CreateParameter.
        /// Dictionary.Add throws on a repeated key, so each ID may appear once per build. Controls
        /// made by CreateCodeLengthBox are never entered here.
        /// </summary>
        private Dictionary<string, UIElement> _UIElementsDictionary = new Dictionary<string, UIElement>();

        public NGDOMParser()
        {
            _UIElementsObj = new NGUIElement();
        }

        /// <summary>
        /// Updates the UIElements with values in parameterDictionary
        /// </summary>
        /// <param name="parameterDictionary">The dictionary to work from</param>
        public void UpdateUIElements(Dictionary<string, Parameter> parameterDictionary)
        {
            UIElement element;
            string controlName;
            // Declared outside the loop, so the combo branch must reset it for every parameter.
            int selectedIndex = 0;


            // Parameters with no registered control are skipped, and so are controls whose type
            // name matches none of the suffixes below.
            foreach (Parameter currParameter in parameterDictionary.Values)
            {
                //See if the UIElement exists for this parameter
                if (_UIElementsDictionary.ContainsKey(currParameter.ID))
                {
                    element = _UIElementsDictionary[currParameter.ID];
                    //Find out what type of UI element we have: NGCheckBoxExtended, NGCheckBoxStandard, NGComboBox, NGListBox, NGRadioList, NGRangeBox or NGTextBox
                    controlName = element.GetType().ToString();
                    // Dispatch is on the suffix of the full runtime type name. Every branch passes
                    // CurrentValue.Value straight to the control, except the combo branch, which
                    // converts it to a position.
                    if (controlName.EndsWith("NGCheckBoxExtended"))
                    {
                        (element as NGCheckBoxExtended).UpdateDisplayValue(currParameter.CurrentValue.Value);
                        continue;
                    }
                    else if (controlName.EndsWith("NGCheckBoxStandard"))
                    {
                        (element as NGCheckBoxStandard).UpdateDisplayValue(currParameter.CurrentValue.Value);
                        continue;
                    }
                    else if (controlName.EndsWith("NGComboBox"))
                    {
                        // Without this reset the count would carry over from the previous combo
                        // parameter.
                        selectedIndex = 0;
                        // A combo takes the option's position, not its key. With keys A, B, C and
                        // current value B, the control receives "1". This relies on Keys
                        // enumerating in the same order as the Values that CreateParameter
                        // numbered. If no key matches, the combo is left unchanged.
                        foreach (String key in currParameter.ParaValues.Keys)
                        {
                            if (key == currParameter.CurrentValue.Value)
                            {
                                (element as NGComboBox).UpdateDisplayValue(selectedIndex.ToString());
                                break;
                            }
                            selectedIndex++;
                        }
                        continue;
                    }
                    else if (controlName.EndsWith("NGListBox"))
                    {
                        (element as NGListBox).UpdateDisplayValue(currParameter.CurrentValue.Value);
                        continue;
                    }
                    else if (controlName.EndsWith("NGRadioList"))
                    {
                        (element as NGRadioList).UpdateDisplayValue(currParameter.CurrentValue.Value);
                        continue;
                    }
                    else if (controlName.EndsWith("NGRangeBox"))
                    {
                        (element as NGRangeBox).UpdateDisplayValue(currParameter.CurrentValue.Value);
                        continue;
                    }
                    else if (controlName.EndsWith("NGTextBox"))
                    {
                        (element as NGTextBox).UpdateDisplayValue(currParameter.CurrentValue.Value);
                        continue;
                    }
                }
            }

        }

        /// <summary>
        /// Resets every registered control in dictionary order, using the same type-name dispatch
        /// as UpdateUIElements. Parameters inside dependent groups were registered by the recursive
        /// build, so they are reset too.
        /// </summary>
        public void ResetToDefaults()
        {
            string controlName;
            foreach (UIElement element in _UIElementsDictionary.Values)
            {
                controlName = element.GetType().ToString();
                if (controlName.EndsWith("NGCheckBoxExtended"))
                {
                    (element as NGCheckBoxExtended).ResetToDefault();
                    continue;
                }
                else if (controlName.EndsWith("NGCheckBoxStandard"))
                {
                    (element as NGCheckBoxStandard).ResetToDefault();
                    continue;
                }
                else if (controlName.EndsWith("NGComboBox"))
                {
                    (element as NGComboBox).ResetToDefault();
                    continue;
                }
                else if (controlName.EndsWith("NGListBox"))
                {
                    (element as NGListBox).ResetToDefault();
                    continue;
                }
                else if (controlName.EndsWith("NGRadioList"))
                {
                    (element as NGRadioList).ResetToDefault();
                    continue;
                }
                else if (controlName.EndsWith("NGRangeBox"))
                {
                    (element as NGRangeBox).ResetToDefault();
                    continue;
                }
                else if (controlName.EndsWith("NGTextBox"))
                {
                    (element as NGTextBox).ResetToDefault();
                    continue;
                }
            }
        }

        /// <summary>
        /// Sizes the direct StackPanel children of the panel as columns 90 to 150 wide with a 25
        /// left margin. Other children and deeper panels are untouched, and it only affects
        /// children that already exist when it runs.
        /// </summary>
        public void ArrangeSymbologyColumns(ref StackPanel container)
        {
            for (int i = 0; i < container.Children.Count; i++)
            {
                if (container.Children[i].GetType().ToString().EndsWith("StackPanel"))
                {
                    (container.Children[i] as StackPanel).MaxWidth = 150;
                    (container.Children[i] as StackPanel).MinWidth = 90;
                    (container.Children[i] as StackPanel).Margin = new Thickness(25, 0, 0, 0);
                }
            }
        }

        /// <summary>
        /// Recursive builder for plain panels. UIType is compared after ToUpper, so its case does
        /// not matter. Items whose ItemType is none of the four handled values are ignored.
        /// </summary>
        public void DOMParser(List<ParameterItem> ItemList, ref StackPanel container)
        {
            UIElement elementObj;
            StackPanel innerContainer;
            StackPanel panelVisualComboBoxItem;

            foreach (ParameterItem item in ItemList)
            {
                //Is it a paramter group
                if (item.ItemType == GlobalEnumerations.NGItemTypes.ParameterGroup)
                {
                    //Elements can be layed out horizontally or vertically
                    //Create a stackpanel to contain elements

                    innerContainer = new StackPanel();
                    innerContainer.VerticalAlignment = VerticalAlignment.Stretch;
                    innerContainer.HorizontalAlignment = HorizontalAlignment.Stretch;
                    // CATEGORY, LEFT-TO-RIGHT and the default case wrap the inner panel in a
                    // container from CreateGroupContainer, then parse the group's items into that
                    // panel. The container can be added before parsing because the panel is filled
                    // in place.
                    if ((item.Item as ParameterGroup).UIType.ToUpper() == "CATEGORY")
                    {
                        innerContainer.Background = Brushes.Silver;
                        elementObj = (_UIElementsObj.CreateGroupContainer(item.Item as ParameterGroup, innerContainer));
                        container.Children.Add(elementObj);
                        //Now parse everything inside the group into the new container
                        DOMParser((item.Item as ParameterGroup).Items, ref innerContainer);
                    }
                    else if ((item.Item as ParameterGroup).UIType.ToUpper() == "VISUAL-COMBO")
                    {
                        // Each child that is itself a group becomes one entry titled by that
                        // group, with its items parsed into a fresh panel; other children are
                        // dropped. The cast below expects CreateGroupContainer to return an
                        // NGVisualComboBox for this UIType.
                        elementObj = (_UIElementsObj.CreateGroupContainer(item.Item as ParameterGroup, innerContainer));
                        //Now parse everything inside the group into the new container
                        foreach (ParameterItem gItem in (item.Item as ParameterGroup).Items)
                        {
                            panelVisualComboBoxItem = new StackPanel();
                            panelVisualComboBoxItem.VerticalAlignment = VerticalAlignment.Stretch;
                            panelVisualComboBoxItem.HorizontalAlignment = HorizontalAlignment.Stretch;
                            if (gItem.ItemType == GlobalEnumerations.NGItemTypes.ParameterGroup)
                            {
                                DOMParser((gItem.Item as ParameterGroup).Items, ref panelVisualComboBoxItem);
                                (elementObj as NGVisualComboBox).AddItem((gItem.Item as ParameterGroup).Title, panelVisualComboBoxItem);
                            }
                        }
                        container.Children.Add(elementObj);
                    }
                    else if ((item.Item as ParameterGroup).UIType.ToUpper() == "LEFT-TO-RIGHT")
                    {
                        elementObj = (_UIElementsObj.CreateGroupContainer(item.Item as ParameterGroup, innerContainer));
                        innerContainer.Orientation = Orientation.Horizontal;
                        container.Children.Add(elementObj);
                        //Now parse everything inside the group into the new container
                        DOMParser((item.Item as ParameterGroup).Items, ref innerContainer);
                        // Runs after parsing so the column sizing sees the children that parsing
                        // has just added.
                        ArrangeSymbologyColumns(ref innerContainer);
                    }
                    else if ((item.Item as ParameterGroup).UIType.ToUpper() == "CODE-LENGTH-BOX")
                    {
                        // Code length groups skip the inner panel and the recursion;
                        // CreateCodeLengthBox builds the whole control.
                        container.Children.Add(CreateCodeLengthBox(item.Item as ParameterGroup));
                    }
                    else
                    {
                        elementObj = (_UIElementsObj.CreateGroupContainer(item.Item as ParameterGroup, innerContainer));
                        container.Children.Add(elementObj);
                        //Now parse everything inside the group into the new container
                        DOMParser((item.Item as ParameterGroup).Items, ref innerContainer);
                    }

                }
                //Is it a header
                else if (item.ItemType == GlobalEnumerations.NGItemTypes.Header)
                {
                    //Send the header to the _UIElementsObj to deal with
                    _UIElementsObj.CreateHeader(item, ref container);
                }
                //Is it a Paragraph
                else if (item.ItemType == GlobalEnumerations.NGItemTypes.Paragraph)
                {
                    //Send the paragraph to the _UIElementsObj to deal with
                    _UIElementsObj.CreateParagraph(item, ref container);
                }
                //Must be a parameter
                else if (item.ItemType == GlobalEnumerations.NGItemTypes.Parameter)
                {
                    //Create the control for the parameter
                    CreateParameter(item, ref container);
                }
            }
        }

        /// <summary>
        /// This is a generic method and would be the access point for parsing by container type
        /// </summary>
        public void DOMParser(List<ParameterItem> ItemList, ref NGCableTab container)
        {

            // Only top-level groups whose UIType is CABLE are used. Each child group becomes one
            // cable: its items are built into a new panel by the StackPanel overload and passed
            // with the group's Name, Title and Picture. Other items are ignored, and the registry
            // is not cleared here.
            StackPanel innerContainer;

            foreach (ParameterItem item in ItemList)
            {
                //Is it a paramter group?
                if (item.ItemType == GlobalEnumerations.NGItemTypes.ParameterGroup)
                {
                    if ((item.Item as ParameterGroup).UIType.ToUpper() == "CABLE")
                    {
                        //Each item in the parameter group will be a cable type
                        foreach (ParameterItem treeItem in (item.Item as ParameterGroup).Items)
                        {
                            innerContainer = new StackPanel();
                            innerContainer.VerticalAlignment = VerticalAlignment.Stretch;
                            innerContainer.HorizontalAlignment = HorizontalAlignment.Stretch;
                            //Did we get a parameter group
                            if (treeItem.ItemType == GlobalEnumerations.NGItemTypes.ParameterGroup)
                            {
                                DOMParser((treeItem.Item as ParameterGroup).Items, ref innerContainer);

                                container.AddCable((treeItem.Item as ParameterGroup).Name, (treeItem.Item as ParameterGroup).Title, (treeItem.Item as ParameterGroup).Picture, innerContainer);
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// This is a generic method and would be the access point for parsing by container type
        /// </summary>
        public void DOMParser(List<ParameterItem> ItemList, ref NGVisualComboBox container)
        {
            // Follows the same pattern as the cable overload, but for VISUAL-COMBO groups. Each
            // child group becomes an entry titled by that group, and other items are ignored.
            StackPanel innerContainer;

            foreach (ParameterItem item in ItemList)
            {
                //Is it a paramter group?
                if (item.ItemType == GlobalEnumerations.NGItemTypes.ParameterGroup)
                {
                    if ((item.Item as ParameterGroup).UIType.ToUpper() == "VISUAL-COMBO")
                    {
                        //Each item in the parameter group will be a Visual combobox item type
                        foreach (ParameterItem treeItem in (item.Item as ParameterGroup).Items)
                        {
                            innerContainer = new StackPanel();
                            innerContainer.VerticalAlignment = VerticalAlignment.Stretch;
                            innerContainer.HorizontalAlignment = HorizontalAlignment.Stretch;
                            //Did we get a parameter group
                            if (treeItem.ItemType == GlobalEnumerations.NGItemTypes.ParameterGroup)
                            {
                                DOMParser((treeItem.Item as ParameterGroup).Items, ref innerContainer);

                                container.AddItem((treeItem.Item as ParameterGroup).Title, innerContainer);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// This is a generic method and would be the access point for parsing by container type
        /// </summary>
        public void DOMParser(List<ParameterItem> ItemList, ref NGMasterDetail container)
        {
            // Clearing first lets this overload rebuild a tree without Dictionary.Add throwing on
            // IDs left from a previous build. The other overloads add to whatever is already
            // registered.
            _UIElementsDictionary.Clear();
            StackPanel innerContainer;

            foreach (ParameterItem item in ItemList)
            {
                //Is it a paramter group?
                if (item.ItemType == GlobalEnumerations.NGItemTypes.ParameterGroup)
                {
                    if ((item.Item as ParameterGroup).UIType.ToUpper() == "MASTER-DETAIL")
                    {
                        //Each item in the parameter group will be a master/detail item
                        foreach (ParameterItem treeItem in (item.Item as ParameterGroup).Items)
                        {
                            innerContainer = new StackPanel();
                            innerContainer.VerticalAlignment = VerticalAlignment.Stretch;
                            innerContainer.HorizontalAlignment = HorizontalAlignment.Stretch;

                            //Did we get a parameter group
                            if (treeItem.ItemType == GlobalEnumerations.NGItemTypes.ParameterGroup)
                            {
                                DOMParser((treeItem.Item as ParameterGroup).Items, ref innerContainer);

                                container.AddItem((treeItem.Item as ParameterGroup).Title, innerContainer);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Takes a parameter and parses it out into a UIElement and stores the UIElement into the _UIElementsDictionary
        /// </summary>
        /// <param name="parameter">The item to be parsed out</param>
        /// <param name="container">The panel the control is added to</param>
        public void CreateParameter(ParameterItem parameter, ref StackPanel container)
        {
            // The factory picks the control type. The casts below expect it to match the
            // parameter's UIType, for example an NGRadioList for RADIOLIST.
            UIElement elementObj = _UIElementsObj.CreateConfigControl(parameter.Item as Parameter);
            elementObj.Visibility = Visibility.Visible;
            container.Children.Add(elementObj);
            // Throws ArgumentException if this ID is already registered.
            _UIElementsDictionary.Add((parameter.Item as Parameter).ID, elementObj);

            //Now process the parameter values
            int valueCounter = 0;
            // valueCounter advances only when an option is added to a RADIOLIST, COMBO or
            // COMBOEDIT control. Three values are numbered 0, 1, 2 in ParaValues order, which is
            // the index UpdateUIElements later computes.
            StackPanel leftRightContainer = null;
            foreach (ParameterValue paraValue in (parameter.Item as Parameter).ParaValues.Values)
            {
                // Reset for each value so that a value without a dependent group does not pass on
                // the previous value's panel.
                leftRightContainer = null;
                // A dependent group is built into its own green panel by the recursive parser,
                // which also registers any parameters inside it. For UI types other than the four
                // below, the panel is built but never handed to the control.
                if (paraValue.DependentGroup != null)
                {
                    //There are items that need to be created
                    leftRightContainer = new StackPanel();
                    leftRightContainer.VerticalAlignment = VerticalAlignment.Stretch;
                    leftRightContainer.HorizontalAlignment = HorizontalAlignment.Stretch;
                    leftRightContainer.Background = Brushes.LightGreen;
                    //Now parse everything inside the group into the new container
                    DOMParser(paraValue.DependentGroup.Items, ref leftRightContainer);
                }
                // Options are numbered for RADIOLIST, COMBO and COMBOEDIT; dependent panels go to
                // those and to TICK and TICKEX.
                if ((parameter.Item as Parameter).UIType.ToUpper() == "RADIOLIST")
                {
                    (elementObj as NGRadioList).AddRadioOption(paraValue, valueCounter++);
                    // Radio and combo dependents are keyed by the option caption, while the TICK
                    // and TICKEX branches key them by the option value.
                    if (leftRightContainer != null)
                    {
                        (elementObj as NGRadioList).LoadDependetns(leftRightContainer, paraValue.Caption);
                    }
                }
                else if ((parameter.Item as Parameter).UIType.ToUpper() == "COMBO" || (parameter.Item as Parameter).UIType.ToUpper() == "COMBOEDIT")
                {
                    (elementObj as NGComboBox).AddComboOption(paraValue, valueCounter++);

                    if (leftRightContainer != null)
                    {
                        (elementObj as NGComboBox).LoadDependetns(leftRightContainer, paraValue.Caption);
                    }
                }
                else if ((parameter.Item as Parameter).UIType.ToUpper() == "TICK")
                {
                    //Load the Left/Right container
                    if (leftRightContainer != null)
                    {
                        (elementObj as NGCheckBoxStandard).LoadDependetns(leftRightContainer, paraValue.Value);
                    }
                }
                else if ((parameter.Item as Parameter).UIType.ToUpper() == "TICKEX")
                {
                    if (leftRightContainer != null)
                    {
                        (elementObj as NGCheckBoxExtended).LoadDependetns(leftRightContainer, paraValue.Value);
                    }
                }

            }
        }

        /// <summary>
        /// Builds a code length box titled by the group. Range controls are placed only when the
        /// group has exactly two items. Each item that is a RANGE parameter goes to slot 0 or 1 by
        /// its position, so a non-RANGE item leaves its slot unset. These controls are not
        /// registered, so UpdateUIElements and ResetToDefaults do not reach them.
        /// </summary>
        public NGCodeLengthBox CreateCodeLengthBox(ParameterGroup group)
        {
            NGCodeLengthBox codeLength = new NGCodeLengthBox();
            codeLength.SetSelectorCaption(group.Title);
            if (group.Items.Count == 2)
            {
                for (byte count = 0; count < 2; count++)
                {
                    if (group.Items[count].ItemType == GlobalEnumerations.NGItemTypes.Parameter && (group.Items[count].Item as Parameter).UIType.ToUpper().Equals("RANGE"))
                    {
                        UIElement range = _UIElementsObj.CreateConfigControl(group.Items[count].Item as Parameter);
                        range.Visibility = Visibility.Visible;
                        codeLength.SetLength1Control(range, count);
                    }
                }
            }
            // Called whether or not any range control was placed.
            codeLength.SetSelection();

            return codeLength;
        }


    }
}
