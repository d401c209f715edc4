/*
 * Tests HistoryModel's undo and redo by adding HistoryItems, stepping through them and checking
 * which item each request returns by reference. They cover walking both ways, null at each end,
 * adding after a redo, and trimming with CleanHistoryCap.
 */
using System.Collections.Generic;
using NGCompositeControls;
using NGSolutionGlobals;
using Xunit;

namespace NGCompositeControls.Tests
{
    /// <summary>
    /// Undo and redo through HistoryModel, which touches no WPF type and so runs under Mono.
    /// </summary>
    public class HistoryModelTests
    {
        /// <summary>
        /// Every item uses parameter P1 on the same screen, so only the values tell items apart.
        /// </summary>
        private static HistoryItem NewItem(string NewValue, string OldValue)
        {
            return new HistoryItem(NewValue, OldValue, "P1", GlobalEnumerations.NGScannerParaTypes.IMAGE_ACQUISATION_PARAMATERS);
        }

        [Fact]
        public void UndoThenRedoWalksTheHistory()
        {
            HistoryModel history = new HistoryModel();
            HistoryItem first = NewItem("1", "0");
            HistoryItem second = NewItem("2", "1");
            HistoryItem third = NewItem("3", "2");
            history.AddNewHistory(first);
            history.AddNewHistory(second);
            history.AddNewHistory(third);

            // With three items added, the first undo returns second, not the newest. A second undo
            // returns first, which reports CanUndo false.
            Assert.Same(second, history.UndoRequest());
            HistoryItem undone = history.UndoRequest();
            Assert.Same(first, undone);
            Assert.False(undone.CanUndo);

            // Redo walks forward again, second then third, and the newest reports CanRedo false.
            Assert.Same(second, history.RedoRequest());
            HistoryItem redone = history.RedoRequest();
            Assert.Same(third, redone);
            Assert.False(redone.CanRedo);
        }

        [Fact]
        public void RedoPastTheNewestItemGivesNull()
        {
            HistoryModel history = new HistoryModel();
            history.AddNewHistory(NewItem("1", "0"));
            history.AddNewHistory(NewItem("2", "1"));
            history.AddNewHistory(NewItem("3", "2"));
            history.UndoRequest();
            history.UndoRequest();
            history.RedoRequest();
            history.RedoRequest();

            // Two undos and two redos return to the newest item, so there is nothing left to redo.
            Assert.Null(history.RedoRequest());
        }

        [Fact]
        public void RedoStraightAfterANewChangeGivesNull()
        {
            HistoryModel history = new HistoryModel();
            history.AddNewHistory(NewItem("1", "0"));
            history.AddNewHistory(NewItem("2", "1"));

            // Without any undo, redo has nothing to return.
            Assert.Null(history.RedoRequest());
        }

        [Fact]
        public void UndoAfterARedoAndANewChangeReturnsTheItemBeforeTheChange()
        {
            HistoryModel history = new HistoryModel();
            HistoryItem third = NewItem("3", "2");
            history.AddNewHistory(NewItem("1", "0"));
            history.AddNewHistory(NewItem("2", "1"));
            history.AddNewHistory(third);
            history.UndoRequest();
            history.RedoRequest();
            // This item is added after an undo and a redo, and the next undo returns third.
            history.AddNewHistory(NewItem("4", "3"));

            Assert.Same(third, history.UndoRequest());
        }

        [Fact]
        public void UndoPastTheOldestItemGivesNull()
        {
            HistoryModel history = new HistoryModel();
            history.AddNewHistory(NewItem("1", "0"));
            history.AddNewHistory(NewItem("2", "1"));
            history.UndoRequest();

            Assert.Null(history.UndoRequest());
        }

        [Fact]
        public void CleanHistoryCapRemovesTheItemsAfterTheIndex()
        {
            HistoryModel history = new HistoryModel();
            HistoryItem first = NewItem("1", "0");
            history.AddNewHistory(first);
            history.AddNewHistory(NewItem("2", "1"));
            // The assertion relies on this returned list reflecting CleanHistoryCap's later
            // removals.
            List<HistoryItem> stack = history.AddNewHistory(NewItem("3", "2"));
            history.UndoRequest();

            history.CleanHistoryCap();

            // Only first remains, even though the single undo returned second.
            Assert.Equal(new[] { first }, stack);
        }
    }
}
