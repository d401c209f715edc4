using System.Collections.Generic;

namespace NGSolutionGlobals
{
    /// <summary>
    /// One scanner setting: how it is shown, its options and its current and default values.
    /// </summary>
    public class Parameter
    {
        public string ID = string.Empty;
        public string UIType = string.Empty;
        public string Title = string.Empty;
        public string Description = string.Empty;
        public string InlineInfo = string.Empty;

        public ParameterValue CurrentValue = new ParameterValue();
        public ParameterValue DefaultValue = new ParameterValue();

        /// <summary>
        /// The options keyed by their Value, in the order they are shown.
        /// </summary>
        public Dictionary<string, ParameterValue> ParaValues = new Dictionary<string, ParameterValue>();

        public double SpinnerMin;
        public double SpinnerMax;
        public double SpinnerStep;

        /// <summary>
        /// Makes CurrentValue a copy of the given value, so that setting the default never ties
        /// the current value to the DefaultValue object.
        /// </summary>
        public void SetCurrentValue(ParameterValue value)
        {
            ParameterValue newValue = new ParameterValue();
            newValue.Value = value.Value;
            newValue.Caption = value.Caption;
            newValue.DependentGroup = value.DependentGroup;
            this.CurrentValue = newValue;
        }
    }
}
