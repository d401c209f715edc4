/*
 * A WPF RichTextBox that edits a one-line value in which control characters appear as coloured
 * tags rather than as text. A value set through Text or RawData is kept in _RawData, and
 * UpdateDisplay rebuilds the paragraph from it: special characters become InlineUIContainer tags
 * whose TextBlock.Tag holds the character, and other characters become Runs. Reading RawData walks
 * the paragraph back into a string, so length checks against MaxLength always see the current
 * content. Tab, Return and Space keys insert tags at the caret. Copy and cut store the selection,
 * with tags turned back into their characters, both in a static field shared by every instance and
 * on the system clipboard. Paste compares the clipboard text with that field to choose between
 * tagged and plain insertion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Documents;


namespace NGCompositeControls
{
    public class NGSpecialTextBox : RichTextBox
    {
        #region DependencyPropery Members
        /// <summary>
        /// Stored as a double but used as a character count after an int cast. The default of 0
        /// means an empty box matches the full test in the key and text handlers, so nothing can be
        /// typed until MaxLength is set.
        /// </summary>
        public static readonly DependencyProperty MaxLengthProperty =
                DependencyProperty.Register("MaxLength", 
                    typeof(double), 
                    typeof(NGSpecialTextBox), 
                    new FrameworkPropertyMetadata(
                        0d,
                        FrameworkPropertyMetadataOptions.None));

        /// <summary>
        /// NaN is the FlowDocument's own default, which sizes the page automatically. The value is
        /// copied to the document only in the Loaded handler, since the property has no change
        /// callback.
        /// </summary>
        public static readonly DependencyProperty PageWidthProperty =
                DependencyProperty.Register("PageWidth",
                    typeof(double),
                    typeof(NGSpecialTextBox),
                    new FrameworkPropertyMetadata(
                        double.NaN,
                        FrameworkPropertyMetadataOptions.None));

        /// <summary>
        /// Chooses between coloured tags and plain bars in UpdateDisplay. A change triggers a
        /// rebuild through DisplayModePropertyChanged.
        /// </summary>
        public static readonly DependencyProperty DisplayModeProperty =
                DependencyProperty.Register("DisplayMode",
                    typeof(NGSolutionGlobals.GlobalEnumerations.SpecialCharacterViewMode),
                    typeof(NGSpecialTextBox),
                    new FrameworkPropertyMetadata(
                        default(NGSolutionGlobals.GlobalEnumerations.SpecialCharacterViewMode),
                        FrameworkPropertyMetadataOptions.None,new PropertyChangedCallback(DisplayModePropertyChanged)));

        /// <summary>
        /// Setting Text replaces the whole content through RawData. Nothing in this class writes
        /// Text back after edits, so read RawData for what the box currently shows.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
                DependencyProperty.Register("Text",
                    typeof(string),
                    typeof(NGSpecialTextBox),
                    new FrameworkPropertyMetadata(string.Empty,
                    FrameworkPropertyMetadataOptions.None,new PropertyChangedCallback(TextPropertyChanged)));

        #endregion

        #region Constant Members
        /// <summary>
        /// GetKeyCharValue returns these characters for the three keys that become tags. The delete
        /// value is its fallback for any other key.
        /// </summary>
        private const char CONST_ASCII_TAB = '\u0009';
        private const char CONST_ASCII_CARRIAGE_RETURN = '\u000D';
        private const char CONST_ASCII_SPACE = '\u0020';
        private const char CONST_ASCII_DELETE = '\u007F';
        #endregion

        #region Instance Members

        /// <summary>
        /// Once BuildControl has run, this paragraph is the document's only block. UpdateDisplay
        /// clears and refills its inlines.
        /// </summary>
        private Paragraph _Content = null;

        /// <summary>
        /// The last value set through RawData or Text. UpdateDisplay reads only this field, never
        /// the document.
        /// </summary>
        private string _RawData = string.Empty;

        /// <summary>
        /// Green tags are used for characters 0x00–0x20 in UpdateDisplay and for every tag inserted
        /// by InsertSpecialChracter.
        /// </summary>
        private Brush _ADFTagFillColorBrush = new SolidColorBrush(Color.FromRgb(162, 208, 68));
        private Brush _ADFTagBorderColorBrush = new SolidColorBrush(Color.FromRgb(151, 198, 56));
        
        /// <summary>
        /// Orange tags with a hex caption are used for characters 0x7F–0xFF in UpdateDisplay.
        /// </summary>
        private Brush _HexTagFillColorBrush = new SolidColorBrush(Color.FromRgb(253, 178, 89));
        private Brush _HexTagBorderColorBrush = new SolidColorBrush(Color.FromRgb(112, 112, 112));

        /// <summary>
        /// Searched in order by GetKeyData to find a caption and tooltip for a character.
        /// </summary>
        private List<NGSolutionGlobals.ADFActionValue> _SpecialKeys = null;
        private bool _IsLoaded = false;

        #endregion

        #region Clipboard
        /// <summary>
        /// Static, so a copy in one box is seen by a paste in any other. Unlike the system
        /// clipboard text, it keeps the tag characters exactly as they were copied.
        /// </summary>
        private static string _NGSpecialClipboard=String.Empty;
        #endregion

        #region Public Constructors
        /// <summary>
        /// The special keys are loaded first, so they are set before any handler wired up in
        /// BuildControl can call GetKeyData.
        /// </summary>
        public NGSpecialTextBox()
            : base()
        {
            LoadGlobalData();
            
            BuildControl();

            //Generate Event Handlers
            GenerateEventHandlers();
        }
        #endregion

        #region Event Handlers

        private void GenerateEventHandlers()
        {
            //Loaded Event
            this.Loaded += new RoutedEventHandler(NGSpecialTextBox_Loaded);
        }

        void NGSpecialTextBox_Loaded(object sender, RoutedEventArgs e)
        {
            // PageWidth is applied only once, here. Later changes to the property do not reach the
            // document.
            Document.PageWidth = this.PageWidth;

        }
        #endregion

        #region Global Helper Methods

        private void LoadGlobalData()
        {
            //Load Special Keys
            NGSolutionGlobals.ADFGlobalData gData = new NGSolutionGlobals.ADFGlobalData();
            _SpecialKeys = gData.SpecialKeys;
        }

        #endregion

        #region Instance Helper Methods
        /// <summary>
        /// Sets up the single paragraph and the input rules. Typing, keys, paste, copy and cut are
        /// then routed through this class's handlers instead of the RichTextBox defaults.
        /// </summary>
        private void BuildControl()
        {
            //Set the default Min height
            this.MinHeight = 24;
            // Return therefore adds no paragraph break. PreviewKeyDown turns it into a tag, which
            // keeps the content in one paragraph.
            this.AcceptsReturn = false;

            this._Content = new Paragraph();
            this._Content.Padding = new Thickness(0, 0, 0, 0);

            this.Document.FlowDirection = System.Windows.FlowDirection.LeftToRight;

            // Clearing the default block first ensures _Content is the first block, which
            // GetSelectedInlines and ExtractByteString read.
            this.Document.Blocks.Clear();
            if (this._Content != null)
            {
                this._Content.Padding = new Thickness(0,0,0,0);
                this.Document.Blocks.Add(this._Content);
            }
            else
            { 
                throw new Exception("NGSpecialTextBox intialization error!"); 
            }

            //Unhandle the events
            this.AutoWordSelection = false;
            // Dropping is turned off so that text cannot enter around the paste path, which
            // applies MaxLength and converts characters into tags.
            this.AllowDrop = false;

            //Handled Events
            this.PreviewTextInput += new TextCompositionEventHandler(NGSpecialTextBox_PreviewTextInput);
            // Tab, Return and Space are caught in the preview phase, before the RichTextBox acts
            // on them.
            this.PreviewKeyDown += new KeyEventHandler(NGSpecialTextBox_PreviewKeyDown);

            //Add the hanlers for Paste and Copy
            CommandBinding pasteCommandBinding = new CommandBinding(ApplicationCommands.Paste, OnPaste);
            // Binding on the instance sends these commands to the static handlers below, with the
            // box as the sender.
            CommandBinding copyCommandBinding = new CommandBinding(ApplicationCommands.Copy, OnCopy);
            CommandBinding cutCommandBinding = new CommandBinding(ApplicationCommands.Cut, OnCut);

            this.CommandBindings.Add(pasteCommandBinding);
            this.CommandBindings.Add(copyCommandBinding);
            this.CommandBindings.Add(cutCommandBinding);
        }

        /// <summary>
        /// Returns the selected content as a string with each fully selected tag replaced by its
        /// character. A tag only partly inside the selection keeps the space it reads as.
        /// </summary>
        static string GetSelectedInlines(NGSpecialTextBox rtb)
        {
            String strMessage = string.Empty;

            if (rtb.Content != null && rtb.Document.Blocks.FirstBlock != null)
            {
                Paragraph paragraph = rtb.Document.Blocks.FirstBlock as Paragraph;
                if (paragraph != null)
                {
                    //If the paragraph is empty
                    if (paragraph.Inlines.Count == 0)
                        return String.Empty;

                    // With one inline the selection is not consulted for tags: if that inline is a
                    // tag, its character is returned whatever the selection covers. If it is a
                    // Run, the selection text is returned.
                    if (paragraph.Inlines.Count == 1)
                    {
                        Inline inline = paragraph.Inlines.FirstInline;
                        
                        if (inline.GetType().ToString().EndsWith("InlineUIContainer"))
                        {
                            // The Border, TextBlock and Tag nesting here matches what CreateTag
                            // builds.
                            return (((inline as InlineUIContainer).Child as Border).Child as TextBlock).Tag.ToString();
                        }
                        else
                        { //Replace the \r\n with ""
                            return rtb.Selection.Text.Replace("\r\n", "");
                        }                            
                    }

                    // Starts from the plain selection text, where each tag reads as a space. Each
                    // fully selected tag is then written over its own space, found by the length
                    // of the selected text before the tag.
                    strMessage = rtb.Selection.Text.Replace("\r\n", "");
            
                    //Check for all the Inlines
                    foreach (var inline in paragraph.Inlines)
                    {
                        if (inline.GetType().ToString().EndsWith("InlineUIContainer"))
                        {
                            string s = string.Empty;
                            // Both ends must lie inside the selection. A tag on the selection edge
                            // leaves s empty and is skipped.
                            if (rtb.Selection.Contains(inline.ContentStart) && rtb.Selection.Contains(inline.ContentEnd))
                            {
                                s = ((((inline as InlineUIContainer).Child as Border).Child as TextBlock).Tag).ToString();
                            }

                            if (s.Length > 0)
                            {
                                // A tag holds one character, so the text before it keeps its
                                // length, and spaces typed as text are left alone. Example: text
                                // "A B", a Space tag, text "C", a tab tag and "D" becomes
                                // "A B C\tD".
                                int spaceIdx = new TextRange(rtb.Selection.Start, inline.ElementStart).Text.Replace("\r\n", "").Length;
                                // A tag whose offset falls at or past the end of the selected text
                                // leaves the string unchanged.
                                if (spaceIdx < strMessage.Length)
                                {
                                    // Swaps exactly one character at spaceIdx, so strMessage keeps
                                    // its length through the loop and later offsets stay valid.
                                    strMessage = strMessage.Substring(0, spaceIdx) + s + strMessage.Substring(spaceIdx + 1, strMessage.Length - 1 - spaceIdx);
                                }
                            }
                        }
                    }

                    return strMessage;
                }
            }
        
            return strMessage;
        }

        /// <summary>
        /// True when any character is in 0x00–0x1F. For example, "A\tB" gives true, while "AB" and
        /// an empty string give false. Space, 0x7F and higher do not count, even though they also
        /// show as tags.
        /// </summary>
        private static bool IsSpecialString(string system)
        {
            foreach (char c in system)
            {
                if (c >= '\x0000' && c <= '\x001F')
                    return true;   
            }
            return false;
        }

        /// <summary>
        /// True when the clipboard text equals the start of the shared copy and the copy holds a
        /// NUL right after that point. For example, copy "AB\0C" with clipboard "AB" gives true.
        /// With clipboard "AB" and copy "ABC" it gives false, and so does a clipboard text as long
        /// as the copy.
        /// </summary>
        private static bool IsCroppedByNullTerminator(string system, string local)
        {
            if (system.Length < local.Length && local.Substring(0, system.Length).Equals(system) && local[system.Length] == '\x0000')
                return true;

            return false;
        }

        #endregion

        #region Clipboard Members

        /// <summary>
        /// Read-only boxes ignore cut. An empty selection clears both the shared copy and the
        /// system clipboard text before the (empty) selection is deleted.
        /// </summary>
        private static void OnCut(object sender, ExecutedRoutedEventArgs e)
        {
            NGSpecialTextBox stb = sender as NGSpecialTextBox;
            if (stb == null || stb.IsReadOnly == true)
                return;

            if( stb.Selection.Text.Length >0 ){
                // The shared copy is set before the system clipboard, so a paste right afterwards
                // finds them equal and takes the tagged path.
                _NGSpecialClipboard = GetSelectedInlines(stb);                
            }
            else
            {
                _NGSpecialClipboard = String.Empty;
            }

            //make clipbaord behavior
            Clipboard.SetData(DataFormats.Text, _NGSpecialClipboard);

            //Delete the Copied or Cutted Text
            stb.Selection.Text = string.Empty;

            e.Handled = false;
        }

        /// <summary>
        /// Same as cut but without deleting, and still allowed in a read-only box.
        /// </summary>
        private static void OnCopy(object sender, ExecutedRoutedEventArgs e)
        {
            NGSpecialTextBox stb = sender as NGSpecialTextBox;
            if (stb == null)
                return;

            if (stb.Selection.Text.Length > 0)
            {
                _NGSpecialClipboard = GetSelectedInlines(stb);
            }
            else
            {
                _NGSpecialClipboard = String.Empty;
            }
            //make clipbaord behavior
            Clipboard.SetData(DataFormats.Text, _NGSpecialClipboard);
            e.Handled = false;
        }

        /// <summary>
        /// Tagged path: the clipboard text has control characters, is cut short at a NUL of the
        /// shared copy, or equals the shared copy. Characters are then re-inserted one by one so
        /// control characters become tags. Otherwise the text is inserted as plain text. The whole
        /// paste is one change between BeginChange and EndChange.
        /// </summary>
        private static void OnPaste(object sender, ExecutedRoutedEventArgs e)
        {
            NGSpecialTextBox stb = sender as NGSpecialTextBox;
            TextPointer tp = null;
            string data = String.Empty;
            bool specialStringRecognized = false;
            bool croppedByNullTerminator = false;
            if (stb == null || stb.IsReadOnly == true)
                return;

            // Only the text format is read, so a clipboard holding only other formats pastes
            // nothing.
            IDataObject iData = Clipboard.GetDataObject();
            if (iData == null || !iData.GetDataPresent(DataFormats.Text))
                return;

            //Start the Batch update
            stb.BeginChange();

            //Delete the selected text if any
            if (stb.Selection.Text != String.Empty)
                stb.Selection.Text = "";

            // specialStringRecognized and croppedByNullTerminator are computed after the selection
            // is deleted, and they decide the branch below.
            data = iData.GetData(DataFormats.Text).ToString();
            specialStringRecognized = IsSpecialString(data);
            croppedByNullTerminator = IsCroppedByNullTerminator(data, _NGSpecialClipboard);
            
            // Besides the tag checks, a clipboard text equal to a non-empty shared copy counts as
            // content copied from one of these boxes.
            if ((specialStringRecognized || croppedByNullTerminator) || (_NGSpecialClipboard.Length > 0 && _NGSpecialClipboard.Equals(data)))
            {
                //copied content
                if (stb.RawData.Length == 0 && !specialStringRecognized && !croppedByNullTerminator)
                {
                    // Fast path for an empty box and an exact copy: RawData is set directly and
                    // UpdateDisplay rebuilds every tag. For example, MaxLength 4 and copy "ABCDEF"
                    // give "ABCD".
                    if (_NGSpecialClipboard.Length > (int)(stb.MaxLength - stb.RawData.Length))
                        stb.RawData = _NGSpecialClipboard.Substring(0, (int)(stb.MaxLength - stb.RawData.Length));
                    else
                        stb.RawData = _NGSpecialClipboard;
                }
                else
                {
                    // Text with control characters that came from elsewhere replaces the shared
                    // copy. When the text was cut at a NUL, the full shared copy, NUL included, is
                    // used instead.
                    if(specialStringRecognized && !croppedByNullTerminator)
                    {
                        _NGSpecialClipboard = data;
                    }
                    //copied content
                    foreach (char c in _NGSpecialClipboard)
                    {
                        // RawData is read again for each character, so the loop stops as soon as
                        // the document reaches MaxLength.
                        if ((int)(stb.MaxLength - stb.RawData.Length) < 1)
                            break;


                        // The pointer is taken before inserting. Its forward direction keeps it
                        // after inserted content, and at the end of a Run it is moved one symbol
                        // past the Run's end.
                        if (!AdjustCaretForInlineTags(stb))
                            tp = stb.CaretPosition.GetPositionAtOffset(0, LogicalDirection.Forward);
                        else
                            tp = stb.CaretPosition.GetPositionAtOffset(1, LogicalDirection.Forward);

                        // Only 0x00–0x1F become tags here. Space and 0x7F and above go in as plain
                        // text.
                        if (c >= '\x0000' && c <= '\x001F')
                        {
                            stb.InsertSpecialChracter(c);
                        }
                        else
                        {
                            stb.CaretPosition.InsertTextInRun(c.ToString());
                        }

                        // Moves the caret past what was just inserted, so the next character lands
                        // after it.
                        stb.CaretPosition = tp;
                    }
                }
            }
            else
            {
                // The pointer's forward direction keeps it after the inserted text, so the caret
                // ends up behind the paste.
                tp = stb.CaretPosition.GetPositionAtOffset(0, LogicalDirection.Forward);
                // Text is cut to the room left before MaxLength. With the default MaxLength of 0
                // an empty box takes nothing, and neither does a box already past MaxLength.
                if (data.Length < (int)(stb.MaxLength - stb.RawData.Length))
                    stb.CaretPosition.InsertTextInRun(data);
                else
                    stb.CaretPosition.InsertTextInRun(data.Substring(0, Math.Max(0, (int)(stb.MaxLength - stb.RawData.Length))));

                stb.CaretPosition = tp;
            }
            //End the Batch update
            stb.EndChange();
            // Marking the paste handled keeps the RichTextBox from also pasting the clipboard
            // itself.
            e.Handled = true;
        }

        #endregion

        #region Textbox Events
        /// <summary>
        /// Matches on the key's name. Only the three names checked in PreviewKeyDown reach this
        /// method.
        /// </summary>
        private char GetKeyCharValue(KeyEventArgs e)
        {
            if (e.Key.ToString().Equals("Tab"))
                return NGSpecialTextBox.CONST_ASCII_TAB;
            else if(e.Key.ToString().Equals("Return"))
                return NGSpecialTextBox.CONST_ASCII_CARRIAGE_RETURN;
            else if(e.Key.ToString().Equals("Space"))
                return NGSpecialTextBox.CONST_ASCII_SPACE;
            else
                return NGSpecialTextBox.CONST_ASCII_DELETE;
        }

        /// <summary>
        /// A read-only box takes no key handling here. A successful tag insertion marks the key
        /// handled, so Tab does not move focus and Space adds no space character.
        /// </summary>
        private void NGSpecialTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            //if tab , return, space; a read-only box takes no tags, as it takes no paste
            if(!this.IsReadOnly && (e.Key.ToString().Equals("Tab") || e.Key.ToString().Equals("Return") || e.Key.ToString().Equals("Space")))
            {
                // A full box with no selection swallows the key. With a selection the key goes on,
                // since InsertSpecialChracter deletes the selection first.
                if (this.RawData.Length == this.MaxLength && Selection.IsEmpty)
                {
                    e.Handled = true;
                    return;
                }

                string caption = String.Empty;
                string tip = String.Empty;

                char c = GetKeyCharValue(e);
                // A key missing from the special-key list still becomes a tag, with an empty
                // caption and tooltip.
                GetKeyData(c,out caption,out tip);

                if (InsertSpecialChracter(c, caption, tip))
                {
                    e.Handled = true;
                    return;
                }
                e.Handled = false;
            }
        }

        private void NGSpecialTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Blocks typed characters only when the length equals MaxLength exactly and nothing is
            // selected. Typing over a selection is allowed because it replaces the selection.
            if (this.RawData.Length == this.MaxLength && Selection.IsEmpty)
            {
                e.Handled = true;
            }
        }
        #endregion
        #region Other functions
        /// <summary>
        /// Takes the first entry whose Value matches. Both outputs are empty strings when there is
        /// no match.
        /// </summary>
        private void GetKeyData(char c,out string caption, out string tip)
        {
            foreach (NGSolutionGlobals.ADFActionValue s in _SpecialKeys)
            {
                if (s.Value == c)
                {
                    caption = s.Caption;
                    tip = s.Description;
                    return;
                }
            }

            caption = "";
            tip = "";
            
        }

        /// <summary>
        /// Rebuilds the paragraph from _RawData. Characters 0x00–0x20 and 0x7F–0xFF become tags or
        /// bars, and each stretch of other characters becomes one Run.
        /// </summary>
        private void UpdateDisplay()
        {
            // r is null while no text is pending, and lastWasString is true at that time; false
            // means r holds text not yet added. Each special character first adds the pending Run,
            // so the inline order follows the string.
            Run r = null;
            bool lastWasString = true;
            string caption = String.Empty;
            string tip = String.Empty;

            //Clean the _Content
            _Content.Inlines.Clear();

            //Generate the string
            foreach(char c in _RawData)
            {
                if ((c >= '\x0000' && c <= '\x0020') || (c >= '\x007F' && c <= '\x00FF'))
                {
                    InlineUIContainer immc = null;

                    if (!lastWasString)
                    {
                        _Content.Inlines.Add(r);
                        // Each tag is inserted at the document end, after the inlines added so
                        // far.
                        this.CaretPosition = this.CaretPosition.DocumentEnd;

                        r = null;
                        lastWasString = true;
                    }


                    if (DisplayMode == NGSolutionGlobals.GlobalEnumerations.SpecialCharacterViewMode.Tags)
                    {
                        GetKeyData(c, out caption, out tip);
                        
                        // Characters 0x00–0x20 use the caption from the special-key list. Higher
                        // ones get a hex caption, for example 127 gives "0x7F".
                        if (c >= '\x0000' && c <= '\x0020')
                            immc = new InlineUIContainer(CreateTag(c, caption, tip, _ADFTagFillColorBrush, _ADFTagBorderColorBrush), this.CaretPosition.DocumentEnd);
                        else
                            immc = new InlineUIContainer(CreateTag( c, "0x"+((int)c).ToString("X2"), tip, _HexTagFillColorBrush, _HexTagBorderColorBrush), this.CaretPosition.DocumentEnd);
                        
                    }
                    else
                    {
                        GetKeyData(c, out caption, out tip);
                        // In bar mode every special character shows as "|". The character is still
                        // kept in the TextBlock Tag, so it is restored on copy and on extraction.
                        immc = new InlineUIContainer(CreateVerticalPipe(c, "|", tip), this.CaretPosition.DocumentEnd);
                    }
                    immc.BaselineAlignment = BaselineAlignment.Center;
                
                }
                else
                {
                    if (lastWasString)
                    {
                        r = new Run();
                        lastWasString = false;
                    }

                    r.Text += c.ToString();
                }
            }

            // A trailing stretch of plain text has no special character after it to add it, so it
            // is added here.
            if (r != null)
            {
                _Content.Inlines.Add(r);
            }
            this.CaretPosition = this.CaretPosition.DocumentEnd;
            this.UpdateLayout();
        }

        /// <summary>
        /// The character goes in TextBlock.Tag, and GetSelectedInlines and ExtractByteString read
        /// it back through Border and TextBlock. Any change to this nesting must also be made in
        /// both of those methods.
        /// </summary>
        private Border CreateTag(char c, string description, string tip, Brush tagcolor, Brush linecolor)
        {
            Border b = new Border();
            b.BorderBrush = linecolor;
            b.Background = Brushes.White;
            b.BorderThickness = new Thickness(1, 1, 1, 1);
            b.CornerRadius = new CornerRadius(2, 2, 2, 2);
            b.Margin = new Thickness(2, 0, 2, 0);
            b.Padding = new Thickness(0, 0, 0, 0);

            TextBlock t = new TextBlock();
            t.Text = description;
            t.Tag = c;
            t.ToolTip = tip;
            t.FontSize = 9;
            t.Background = tagcolor;
            t.Margin = new Thickness(1, 1, 1, 1);
            t.Padding = new Thickness(2, 0, 2, 0);

            b.Child = t;
            return b;
        }

        private Border CreateVerticalPipe(char c, string description, string tip)
        {
            Border b = new Border();
            b.Background = Brushes.Transparent;
            b.Margin = new Thickness(2, 0, 2, 0);
            b.Padding = new Thickness(0, 0, 0, 0);

            TextBlock t = new TextBlock();
            t.Text = description;
            t.FontWeight = FontWeights.ExtraBold;
            t.Tag = c;
            t.ToolTip = tip;
            t.FontSize = 11;
            t.Background = Brushes.Transparent;

            b.Child = t;
            return b;
        }
        /// <summary>
        /// True only when the caret's parent is a Run and no text follows it in that Run. For
        /// example, after "AB" in Run "AB" it is true; between A and B it is false; between inlines
        /// outside a Run it is false.
        /// </summary>
        private static bool AdjustCaretForInlineTags(NGSpecialTextBox stb)
        {
            if (stb.CaretPosition.Parent.GetType().ToString().EndsWith("Run"))
            {
                if (stb.CaretPosition.GetTextInRun(LogicalDirection.Forward) == String.Empty)
                    return true;
            }
            return false;
        }

        #endregion
        #region Public Members
        /// <summary>
        /// Returns false only when the box is full and nothing is selected. Otherwise it deletes
        /// any selection, inserts a green tag at the caret, moves the caret past it and returns
        /// true.
        /// </summary>
        public bool InsertSpecialChracter(char c, string description, string tip)
        {
            TextPointer tp = null;
            if (this.RawData.Length == this.MaxLength && Selection.IsEmpty)
            {
                return false;
            }

            //Delete the selected text if any
            if (Selection.Text != String.Empty)
                Selection.Text = "";
            
            // The pointer is taken before inserting, and its forward direction leaves it after the
            // new tag.
            if (!AdjustCaretForInlineTags(this))
                tp = CaretPosition.GetPositionAtOffset(0, LogicalDirection.Forward);
            else
                tp = CaretPosition.GetPositionAtOffset(1, LogicalDirection.Forward);

            (CaretPosition).GetInsertionPosition(LogicalDirection.Forward);
            this.BeginChange();
            // The InlineUIContainer constructor with a TextPointer places the tag at that position
            // in the document.
            InlineUIContainer immc = new InlineUIContainer(CreateTag(c, description, tip, _ADFTagFillColorBrush, _ADFTagBorderColorBrush), this.CaretPosition);
            immc.BaselineAlignment = BaselineAlignment.Center;
            CaretPosition = tp;
            this.EndChange();
            this.UpdateLayout();

            return true;
        }

        /// <summary>
        /// Caption and tooltip come from the special-key list, and are empty when the character is
        /// not found.
        /// </summary>
        public bool InsertSpecialChracter(char c)
        {
            string caption=string.Empty;
            string tip=string.Empty;
            GetKeyData(c, out caption, out tip);

            return InsertSpecialChracter(c, caption, tip);
        }
        #endregion

        #region Members to extract the value from the visual representation

        /// <summary>
        /// Joins Run text and tag characters in document order from the first block. For example,
        /// Run "AB", a tab tag and Run "C" give "AB\tC". A container whose child is not a Border
        /// adds nothing.
        /// </summary>
        private string ExtractByteString()
        {
            string outData = string.Empty;
            if (this._Content != null && Document.Blocks.FirstBlock != null)
            {
                foreach (Inline item in (Document.Blocks.FirstBlock as Paragraph).Inlines)
                {
                    if (item.GetType().ToString().EndsWith("InlineUIContainer"))
                    {
                        if ((item as InlineUIContainer).Child.GetType().ToString().EndsWith("Border"))
                            outData += ((((item as InlineUIContainer).Child as Border).Child as TextBlock).Tag).ToString();
                    }
                    else
                        outData += ((item as Run).Text);
                }
            }
            return outData;
        }
        #endregion

        #region Public Properties
        public double MaxLength
        {
            get { return ((double)GetValue(MaxLengthProperty)); }
            set { SetValue(MaxLengthProperty, value); }
        }

        public double PageWidth
        {
            get { return ((double)GetValue(PageWidthProperty)); }
            set { SetValue(PageWidthProperty, value); }
        }

        public NGSolutionGlobals.GlobalEnumerations.SpecialCharacterViewMode DisplayMode
        {
            get { return ((NGSolutionGlobals.GlobalEnumerations.SpecialCharacterViewMode)GetValue(DisplayModeProperty)); }
            set { SetValue(DisplayModeProperty, value); }
        }

        /// <summary>
        /// Rebuilds from _RawData, the last value set, not from the current document content.
        /// </summary>
        private static void DisplayModePropertyChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs e)
        {
            NGSpecialTextBox caller = depObj as NGSpecialTextBox;
            if (caller != null)
                caller.UpdateDisplay();
        }

        public string Text
        {
            get { return ((string)GetValue(TextProperty)); }
            set { SetValue(TextProperty, value); }
        }

        private static void TextPropertyChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs e)
        {
            NGSpecialTextBox caller = depObj as NGSpecialTextBox;
            if (caller != null)
            {
                caller.RawData = caller.Text;
                caller.UpdateDisplay();
            }
        }

        /// <summary>
        /// Reading walks the current document each time, but writing stores the value and rebuilds
        /// the display. So after edits, the getter and _RawData can differ.
        /// </summary>
        public string RawData
        {
            get { return ExtractByteString(); }
            set {
                _RawData = value;
                UpdateDisplay();
            }
        }

        /// <summary>
        /// GetSelectedInlines checks this value only for null. UpdateDisplay adds its Runs to this
        /// paragraph.
        /// </summary>
        public Paragraph Content
        {

            get { return _Content; }
            set { _Content = value; }
        }
        #endregion
    }
}
