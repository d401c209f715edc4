namespace NGSolutionGlobals
{
    /// <summary>
    /// Holds the enumerations and keys shared by the model and the composite controls.
    /// </summary>
    public class GlobalEnumerations
    {
        /// <summary>
        /// What a ParameterItem holds.
        /// </summary>
        public enum NGItemTypes
        {
            ParameterGroup,
            Parameter,
            Header,
            Paragraph
        }

        /// <summary>
        /// The last step HistoryModel took through its history.
        /// </summary>
        public enum HistoryLastAction
        {
            UNDO_ACTION,
            REDO_ACTION
        }

        /// <summary>
        /// The settings screen a history item was recorded on.
        /// </summary>
        public enum NGScannerParaTypes
        {
            IMAGE_ACQUISATION_PARAMATERS
        }

        /// <summary>
        /// How NGSpecialTextBox draws special characters: as captioned tags, or as bars.
        /// </summary>
        public enum SpecialCharacterViewMode
        {
            Tags,
            Pipes
        }

        /// <summary>
        /// The ParaValues key under which a TEXT parameter holds its validation pattern.
        /// </summary>
        public const string FileNameValidationRegex = "FileNameValidationRegex";
    }
}
