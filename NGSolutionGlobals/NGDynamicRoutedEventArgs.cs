using System.Windows;

namespace NGSolutionGlobals
{
    /// <summary>
    /// Carries a parameter's change from a composite control to the handlers up the tree.
    /// </summary>
    public class NGDynamicRoutedEventArgs : RoutedEventArgs
    {
        public string NewValue;
        public string PreviousValue;
        public string ParamID;
        public string UiControlType;
    }
}
