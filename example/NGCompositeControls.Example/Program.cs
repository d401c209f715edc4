/*
 * Builds a small parameter tree, gives it with an empty StackPanel to NGDOMParser.DOMParser, and
 * shows the panel in a scrolling window. NewParameter records each Parameter in _Parameters under
 * its ID while the tree is built. The page's handler later looks parameters up there by the
 * ParamID of each reported change, so BuildTree must run before any event arrives.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using NGSolutionGlobals;

namespace NGCompositeControls.Example
{
    /// <summary>
    /// A host of the library: NGDOMParser builds a settings page from a small parameter tree, and
    /// the window stores each change the page reports in its Parameter.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Parameters keyed by ID. A repeated ID makes Dictionary.Add in NewParameter throw
        /// ArgumentException.
        /// </summary>
        private static Dictionary<string, Parameter> _Parameters = new Dictionary<string, Parameter>();

        /// <summary>
        /// WPF needs a single-threaded apartment thread, and creating the Application or Window on
        /// any other thread throws.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            Application app = new Application();

            StackPanel page = new StackPanel();
            new NGDOMParser().DOMParser(BuildTree(), ref page);
            // The handler sits on the panel, so it receives a PrimaryRoutedEvent that a control
            // inside the page raises and routes up through it.
            page.AddHandler(MasterDynamicEvents.PrimaryRoutedEvent, new RoutedEventHandler(Page_PrimaryRouted));

            ScrollViewer scroller = new ScrollViewer();
            scroller.Content = page;
            Window window = new Window();
            window.Title = "NGCompositeControls example";
            window.Content = scroller;
            app.Run(window);
        }

        /// <summary>
        /// Stores the reported value as the parameter's current value; a RANGE or TEXT value has no
        /// option of its own, so it gets a new one.
        /// </summary>
        private static void Page_PrimaryRouted(object sender, RoutedEventArgs e)
        {
            // The cast throws if the event carries plain RoutedEventArgs, and an unknown ParamID
            // throws KeyNotFoundException on the next line.
            NGDynamicRoutedEventArgs args = (NGDynamicRoutedEventArgs)e;
            Parameter parameter = _Parameters[args.ParamID];
            ParameterValue newValue;
            // Options are keyed by Value. A COMBO choice of "2" finds the Continuous option and
            // keeps its Caption and DependentGroup. A spinner value such as "7" finds nothing and
            // gets a new value captioned "7".
            if (!parameter.ParaValues.TryGetValue(args.NewValue, out newValue))
            {
                newValue = new ParameterValue();
                newValue.Value = args.NewValue;
                newValue.Caption = args.NewValue;
            }
            // SetCurrentValue copies the fields, so the option stored in ParaValues never becomes
            // the current value object.
            parameter.SetCurrentValue(newValue);
        }

        private static List<ParameterItem> BuildTree()
        {
            Parameter volume = NewParameter("volume", "RANGE", "Beep volume", "5");
            volume.SpinnerMin = 0;
            volume.SpinnerMax = 10;
            volume.SpinnerStep = 1;
            // beepGroup is never added to general; it is reached only as the DependentGroup of
            // beep's "1" (On) option.
            ParameterGroup beepGroup = new ParameterGroup();
            beepGroup.Title = "Beep";
            beepGroup.Items.Add(NewItem(GlobalEnumerations.NGItemTypes.Parameter, volume));

            Parameter beep = NewParameter("beep", "TICK", "Beep on a good read", "1");
            AddOption(beep, "0", "Off");
            AddOption(beep, "1", "On").DependentGroup = beepGroup;

            Parameter mode = NewParameter("mode", "COMBO", "Scan mode", "0");
            AddOption(mode, "0", "Trigger");
            AddOption(mode, "1", "Presentation");
            AddOption(mode, "2", "Continuous");

            Parameter light = NewParameter("light", "RADIOLIST", "Illumination", "1");
            AddOption(light, "0", "Off");
            AddOption(light, "1", "On");

            Parameter prefix = NewParameter("prefix", "TEXT", "Prefix", "scan");
            ParameterValue pattern = new ParameterValue();
            pattern.Value = "^[A-Za-z0-9_]*$";
            // The pattern is stored under FileNameValidationRegex, not as an option. It accepts
            // letters, digits and underscores, and an empty string too.
            prefix.ParaValues.Add(GlobalEnumerations.FileNameValidationRegex, pattern);

            ParameterGroup general = new ParameterGroup();
            general.UIType = "DEFAULT";
            general.Title = "General";
            general.Description = "Settings of a good read";
            general.Items.Add(NewItem(GlobalEnumerations.NGItemTypes.Header, "Reading"));
            general.Items.Add(NewItem(GlobalEnumerations.NGItemTypes.Parameter, beep));
            general.Items.Add(NewItem(GlobalEnumerations.NGItemTypes.Parameter, mode));
            general.Items.Add(NewItem(GlobalEnumerations.NGItemTypes.Parameter, light));
            general.Items.Add(NewItem(GlobalEnumerations.NGItemTypes.Parameter, prefix));

            return new List<ParameterItem>() { NewItem(GlobalEnumerations.NGItemTypes.ParameterGroup, general) };
        }

        private static Parameter NewParameter(string id, string uiType, string title, string value)
        {
            Parameter parameter = new Parameter();
            parameter.ID = id;
            parameter.UIType = uiType;
            parameter.Title = title;
            // Copying the filled DefaultValue gives current and default equal values but separate
            // objects.
            parameter.DefaultValue.Value = value;
            parameter.SetCurrentValue(parameter.DefaultValue);
            _Parameters.Add(id, parameter);
            return parameter;
        }

        private static ParameterValue AddOption(Parameter parameter, string value, string caption)
        {
            ParameterValue option = new ParameterValue();
            option.Value = value;
            option.Caption = caption;
            // Keyed by value, so adding a second option with the same value throws.
            parameter.ParaValues.Add(value, option);
            return option;
        }

        private static ParameterItem NewItem(GlobalEnumerations.NGItemTypes itemType, object item)
        {
            ParameterItem treeItem = new ParameterItem();
            treeItem.ItemType = itemType;
            treeItem.Item = item;
            return treeItem;
        }
    }
}
