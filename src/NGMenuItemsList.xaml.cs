using System.Windows;
using System.Windows.Controls;
using NGSolutionGlobals;

namespace NGCompositeControls
{
    /// <summary>
    /// Represent a menu items listing control. The control displays settings options menu of a paricular scanner instance at runtime..
    /// </summary>
    public partial class NGMenuItemsList : UserControl
    {

        /// <summary>
        /// Only initialises the XAML, in which the list's content is a Grid that holds spList.
        /// </summary>
        public NGMenuItemsList()
        {
            InitializeComponent();
        }
    }
}
