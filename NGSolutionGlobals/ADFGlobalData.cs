using System.Collections.Generic;

namespace NGSolutionGlobals
{
    /// <summary>
    /// A character with the caption and description it is shown with.
    /// </summary>
    public class ADFActionValue
    {
        public char Value;
        public string Caption;
        public string Description;

        public ADFActionValue(char value, string caption, string description)
        {
            this.Value = value;
            this.Caption = caption;
            this.Description = description;
        }
    }

    /// <summary>
    /// Data shared by the controls that edit raw scanner strings.
    /// </summary>
    public class ADFGlobalData
    {
        private static readonly string[] _AsciiNames =
        {
            "NUL", "SOH", "STX", "ETX", "EOT", "ENQ", "ACK", "BEL", "BS", "HT", "LF", "VT", "FF", "CR", "SO", "SI",
            "DLE", "DC1", "DC2", "DC3", "DC4", "NAK", "SYN", "ETB", "CAN", "EM", "SUB", "ESC", "FS", "GS", "RS", "US",
            "SP"
        };

        private static readonly string[] _AsciiDescriptions =
        {
            "Null", "Start of heading", "Start of text", "End of text", "End of transmission", "Enquiry",
            "Acknowledge", "Bell", "Backspace", "Horizontal tab", "Line feed", "Vertical tab", "Form feed",
            "Carriage return", "Shift out", "Shift in", "Data link escape", "Device control 1",
            "Device control 2", "Device control 3", "Device control 4", "Negative acknowledge",
            "Synchronous idle", "End of transmission block", "Cancel", "End of medium", "Substitute", "Escape",
            "File separator", "Group separator", "Record separator", "Unit separator", "Space"
        };

        /// <summary>
        /// The characters 0x00 to 0x20, each with its ASCII name as caption.
        /// </summary>
        public List<ADFActionValue> SpecialKeys = new List<ADFActionValue>();

        public ADFGlobalData()
        {
            for (int i = 0; i < _AsciiNames.Length; i++)
            {
                SpecialKeys.Add(new ADFActionValue((char)i, _AsciiNames[i], _AsciiDescriptions[i]));
            }
        }
    }
}
