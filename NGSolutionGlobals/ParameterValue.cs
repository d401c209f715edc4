namespace NGSolutionGlobals
{
    /// <summary>
    /// One value a parameter can take, with the caption shown for it and the group of controls
    /// that depends on it.
    /// </summary>
    public class ParameterValue
    {
        public string Value = string.Empty;
        public string Caption = string.Empty;

        /// <summary>
        /// The group shown while this value is selected; null when the value has none.
        /// </summary>
        public ParameterGroup DependentGroup;

        /// <summary>
        /// Lists show a value by its caption.
        /// </summary>
        public override string ToString()
        {
            return this.Caption;
        }
    }
}
