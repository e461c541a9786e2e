/*
 * Checks keyword matching in the editor: a search term that differs only in case selects the text
 * as written, and an absent term leaves nothing selected.
 */
using Pelbevex.DE.Components;
using Xunit;

namespace DEAdjuvant.Tests
{
    public class TextEditorExTests
    {
        [Fact]
        public void MatchKeywordsSelectsTheKeywordFoundInTheTextAndNothingWhenItIsAbsent()
        {
            using (TextEditorEx editor = new TextEditorEx())
            {
                editor.Text = "SELECT id, name\nFROM Orders\nWHERE id = 1";
                editor.MatchKeywords("orders");
                Assert.Equal("Orders", editor.SelectedText);
                // Caret lines count from zero, so "Orders", on the second line, gives 1.
                Assert.Equal(1, editor.CurrentTextEditor.ActiveTextAreaControl.TextArea.Caret.Line);
            }
            using (TextEditorEx editor = new TextEditorEx())
            {
                editor.Text = "SELECT id, name\nFROM Orders";
                editor.MatchKeywords("customers");
                Assert.Equal("", editor.SelectedText);
                // With an empty selection, copy and cut are expected to be off.
                Assert.False(editor.CopyCutEnabled);
            }
        }
    }
}
