using System.Windows.Controls;
using NGSolutionGlobals;
namespace NGCompositeControls
{
    /// <summary>
    /// A radio button that carries the ParameterValue it represents, so the Checked handler can
    /// report it.
    /// </summary>
    public class NGRadioButtonEmbedded: RadioButton
    {
        /// <summary>
        /// Represents the value of the radio button in a NGRadioButton control.
        /// </summary>
        public ParameterValue StoredItem;
    }

}
