using System.Collections.Generic;

namespace NGSolutionGlobals
{
    /// <summary>
    /// A scanner's parameter tree with its cable configuration.
    /// </summary>
    public class Scanner
    {
        /// <summary>
        /// Slots 1 and 2 hold the group names of the cables in the second and third cable tabs,
        /// "" when none.
        /// </summary>
        public Dictionary<int, string> ConfiguredCables = new Dictionary<int, string>() { { 1, "" }, { 2, "" } };

        /// <summary>
        /// The group name of the cable used after a reboot, "" when none.
        /// </summary>
        public string RebootDefaultCable = "";

        private List<ParameterItem> _ParameterTree;

        /// <summary>
        /// Keeps the tree itself, the same list the settings page is built from.
        /// </summary>
        public Scanner(List<ParameterItem> parameterTree)
        {
            _ParameterTree = parameterTree;
        }

        /// <summary>
        /// Resets every parameter of the group of that Name, and of the groups inside it, to its
        /// default. "" or an unknown name changes nothing.
        /// </summary>
        public void SetGroupSettingsToDefault(string groupName)
        {
            if (groupName == "")
            {
                return;
            }
            ParameterGroup group = FindGroup(_ParameterTree, groupName);
            if (group != null)
            {
                ResetItems(group.Items);
            }
        }

        private static ParameterGroup FindGroup(List<ParameterItem> items, string groupName)
        {
            foreach (ParameterItem item in items)
            {
                ParameterGroup group = item.Item as ParameterGroup;
                if (group != null)
                {
                    if (group.Name == groupName)
                    {
                        return group;
                    }
                    group = FindGroup(group.Items, groupName);
                    if (group != null)
                    {
                        return group;
                    }
                }
            }
            return null;
        }

        private static void ResetItems(List<ParameterItem> items)
        {
            foreach (ParameterItem item in items)
            {
                if (item.Item is Parameter)
                {
                    (item.Item as Parameter).SetCurrentValue((item.Item as Parameter).DefaultValue);
                }
                else if (item.Item is ParameterGroup)
                {
                    ResetItems((item.Item as ParameterGroup).Items);
                }
            }
        }
    }
}
