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

            Assert.Same(second, history.UndoRequest());
            HistoryItem undone = history.UndoRequest();
            Assert.Same(first, undone);
            Assert.False(undone.CanUndo);

            Assert.Same(second, history.RedoRequest());
            HistoryItem redone = history.RedoRequest();
            Assert.Same(third, redone);
            Assert.False(redone.CanRedo);
        }
    }
}
