using System.Collections.Generic;
using System.Windows.Media.Imaging;

namespace NGSolutionGlobals
{
    /// <summary>
    /// A named group of parameter items, laid out as its UIType says.
    /// </summary>
    public class ParameterGroup
    {
        public string Name = string.Empty;
        public string Title = string.Empty;
        public string Description = string.Empty;
        public string UIType = string.Empty;

        /// <summary>
        /// Layout switches; "show-title" and "show-desc" are always present, and only "false"
        /// hides.
        /// </summary>
        public Dictionary<string, string> StyleDict = new Dictionary<string, string>()
        {
            { "show-title", "true" },
            { "show-desc", "true" }
        };

        public List<ParameterItem> Items = new List<ParameterItem>();

        /// <summary>
        /// The picture of a cable group.
        /// </summary>
        public BitmapSource Picture;
    }

    /// <summary>
    /// One entry of a parameter tree: a ParameterGroup, a Parameter, or the text of a Header or a
    /// Paragraph, as ItemType says.
    /// </summary>
    public class ParameterItem
    {
        public GlobalEnumerations.NGItemTypes ItemType;
        public object Item;
    }
}
