using System;
using System.Collections.Generic;
using System.Linq;
using NGSolutionGlobals;

namespace NGCompositeControls
{
    /// <summary>
    /// Represents the History repositive that stores the users parameters change request
    /// for undo, redo and restore functionality in nightingale.
    /// </summary>
    public class HistoryModel
    {
        /// <summary>
        /// CaretIndex points at the item the next undo returns. -1 means there is nothing to undo.
        /// </summary>
        private List<HistoryItem> HistoryStack = new List<HistoryItem>();
        private int CaretIndex = -1;
        public GlobalEnumerations.HistoryLastAction LastActionPerformed;

        #region CONSTRUCTOR
        public HistoryModel()
        {

        }
        #endregion

        /// <summary>
        /// Adds the new history.
        /// </summary>
        /// <param name="NewItem">The new item.</param>
        /// <returns></returns>
        public List<HistoryItem> AddNewHistory(HistoryItem NewItem)
        {
            
                NewItem.CanUndo = true;
                this.HistoryStack.Add(NewItem);
                // The index is set to Count-2, the item before the one just added. For example,
                // after three adds it is 1.
                this.CaretIndex = this.HistoryStack.Count - 2;
                // The index now sits as it does after an undo, so the next undo or redo reads it
                // that way whatever was done before the change.
                this.LastActionPerformed = GlobalEnumerations.HistoryLastAction.UNDO_ACTION;
                return HistoryStack;
          
        }

        /// <summary>
        /// Undoes the request.
        /// </summary>
        /// <returns>HistoryItem - The next arlier history item</returns>
        public HistoryItem UndoRequest()
        {
            if (this.CaretIndex < 0)
            {
                return null;
            }
            //Adjust the CaretIndex if the last action done was a redo action
            if (this.LastActionPerformed == GlobalEnumerations.HistoryLastAction.REDO_ACTION)
            {
                // After a redo the index sits two past the item last returned, so it moves back
                // two to reach the one before it.
                this.CaretIndex = this.CaretIndex - 2;
            }
            // Return the next earlier parameter history item
            HistoryItem TempItem = this.HistoryStack[this.CaretIndex];
            this.CaretIndex = this.CaretIndex - 1;
            TempItem.CanUndo = (this.CaretIndex > -1);
            // With CaretIndex already reduced below Count, CanRedo is always true here.
            TempItem.CanRedo = (this.CaretIndex < this.HistoryStack.Count );
            this.LastActionPerformed = GlobalEnumerations.HistoryLastAction.UNDO_ACTION; 
            return TempItem;
            
        }
        /// <summary>
        /// Cleans the history cap.
        /// </summary>
        public void CleanHistoryCap()
        {
            // Items after CaretIndex are removed. i is stepped back after each RemoveAt so that
            // the shifted element is not skipped.
            for (int i = 0; i < this.HistoryStack.Count; i++)
            {
                if (i > this.CaretIndex)
                {
                    this.HistoryStack.RemoveAt(i);
                    i--;
                }
            }
        }
        
        /// <summary>
        /// Redoes the request.
        /// </summary>
        /// <returns>HistoryItem - next history event </returns>
        public HistoryItem RedoRequest()
        {
            // After an undo the next item is two past the index, otherwise it is at the index.
            if (this.CaretIndex + (this.LastActionPerformed == GlobalEnumerations.HistoryLastAction.UNDO_ACTION ? 2 : 0) >= this.HistoryStack.Count)
            {
                return null;
            }
             //Adjust the CaretIndex if the last action done was an undo action
            if (this.LastActionPerformed == GlobalEnumerations.HistoryLastAction.UNDO_ACTION)
            {   
                // After an undo the index sits one below the item last returned, so it moves
                // forward two to reach the next one.
                this.CaretIndex = this.CaretIndex  +2;
            }
            HistoryItem TempItem = this.HistoryStack[this.CaretIndex];
            this.CaretIndex = this.CaretIndex + 1;
            TempItem.CanUndo = (this.CaretIndex > -1);
            TempItem.CanRedo = (this.CaretIndex < this.HistoryStack.Count);
            this.LastActionPerformed = GlobalEnumerations.HistoryLastAction.REDO_ACTION;
            return TempItem;
        }
    }

    /// <summary>
    /// Stores individual history items
    /// </summary>
    public class HistoryItem
    {
        public string _NewValue = string.Empty;
        public string _OldValue = string.Empty;
        public string _ParmID = string.Empty;
        public GlobalEnumerations.NGScannerParaTypes _CurrentScreenSelection = NGSolutionGlobals.GlobalEnumerations.NGScannerParaTypes.IMAGE_ACQUISATION_PARAMATERS;

        public bool CanUndo;
        public bool CanRedo;

        public HistoryItem(string NewValue, string OldValue, string ParmID,GlobalEnumerations.NGScannerParaTypes CurrentScreenSelection)
        {
            this._NewValue = NewValue;
            this._OldValue = OldValue;
            this._ParmID = ParmID;
            this._CurrentScreenSelection = CurrentScreenSelection;
        }
        /// <summary>
        /// The old value is what lists show for a history item.
        /// </summary>
        public override string ToString()
        {
            return this._OldValue;
        }

    }
}
