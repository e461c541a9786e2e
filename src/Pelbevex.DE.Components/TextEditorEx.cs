/*
 * Wraps a text editor control in a user control that adds outer scroll bars, clipboard and save
 * helpers, and a movable find panel that highlights matches. A search starts at the panel's button
 * and goes to MatchKeywords. That method scans each document line with MatchKeywordsByString and
 * paints the overlapping words through DrawBackgroundColor. It then moves the caret and selection
 * to the first match after the caret. matchColl and foundNext are shared between these steps and
 * reset at the start of each search. The constructor must build the child controls before
 * ControlInit wires their events.
 */
namespace Pelbevex.DE.Components
{
    using DevExpress.XtraEditors;
    using ICSharpCode.TextEditor;
    using ICSharpCode.TextEditor.Document;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;

    public class TextEditorEx : UserControl
    {
        private IContainer components;
        private SimpleButton btCancel;
        private SimpleButton btOk;
        /// <summary>
        /// Background painted behind matched words; each word keeps the text color, bold and italic
        /// of its own syntax color.
        /// </summary>
        private Color bgColor = Color.Chartreuse;
        private GroupControl gc;
        private DevExpress.XtraEditors.HScrollBar hscrollbar;
        /// <summary>
        /// Drag state for the find panel. It is set on mouse down, cleared on mouse up, and read by
        /// the move handler together with mousePos, the grab point in panel coordinates.
        /// </summary>
        private bool mouseDown;
        private Point mousePos = Point.Empty;
        private ComboBoxEdit txtName;
        private TextEditorControl txtEditor;
        private DevExpress.XtraEditors.VScrollBar vscrollbar;

        /// <summary>
        /// Every word painted by the last search, in document order, so the next search can undo
        /// its background before painting new matches.
        /// </summary>
        private List<ParameterKeywordsmatchItem> matchColl = new List<ParameterKeywordsmatchItem>();
        /// <summary>
        /// Fallback colors for words that have no syntax color; its white background is also what
        /// earlier matches are reset to.
        /// </summary>
        private HighlightColor defaultHc = new HighlightColor(Color.Black, Color.White, false, false);
        /// <summary>
        /// Becomes true once a search has flagged the first match after the caret; it is cleared at
        /// the start of each search, so at most one item is flagged.
        /// </summary>
        private bool foundNext = false;

        public TextEditorEx()
        {
            // InitializeComponent must run first, because ControlInit sets properties and
            // subscribes to events on the controls it creates.
            this.InitializeComponent();
            this.ControlInit();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out the child controls. Several editor flags set here (spaces, tabs,
        /// vertical ruler, end-of-line markers) are later set to false by InitControlsProperties.
        /// The find panel gc starts hidden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TextEditorEx));
            this.txtEditor = new TextEditorControl();
            this.vscrollbar = new DevExpress.XtraEditors.VScrollBar();
            this.hscrollbar = new DevExpress.XtraEditors.HScrollBar();
            this.btCancel = new SimpleButton();
            this.btOk = new SimpleButton();
            this.gc = new GroupControl();
            this.txtName = new ComboBoxEdit();
            ((ISupportInitialize)(this.gc)).BeginInit();
            this.gc.SuspendLayout();
            ((ISupportInitialize)(this.txtName.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // txtEditor
            // 
            this.txtEditor.CodeSelect = TextEditorControl.CodeType.Default;
            this.txtEditor.CustomContextMenu = true;
            this.txtEditor.Dock = DockStyle.Fill;
            this.txtEditor.Encoding = System.Text.Encoding.Default;
            this.txtEditor.Location = new Point(0, 0);
            this.txtEditor.Name = "txtEditor";
            this.txtEditor.ShowEOLMarkers = true;
            this.txtEditor.ShowSpaces = true;
            this.txtEditor.ShowTabs = true;
            this.txtEditor.ShowVRuler = true;
            this.txtEditor.Size = new Size(504, 472);
            this.txtEditor.TabIndex = 0;
            // 
            // vscrollbar
            // 
            this.vscrollbar.Dock = DockStyle.Right;
            this.vscrollbar.Location = new Point(593, 0);
            this.vscrollbar.Name = "vscrollbar";
            this.vscrollbar.Size = new Size(16, 560);
            this.vscrollbar.TabIndex = 1;
            // 
            // hscrollbar
            // 
            this.hscrollbar.Dock = DockStyle.Bottom;
            this.hscrollbar.Location = new Point(0, 544);
            this.hscrollbar.Name = "hscrollbar";
            this.hscrollbar.Size = new Size(593, 16);
            this.hscrollbar.TabIndex = 2;
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = DialogResult.Cancel;
            this.btCancel.Location = new Point(342, 71);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new Size(64, 23);
            this.btCancel.TabIndex = 1;
            this.btCancel.Text = "取消";
            // 
            // btOk
            // 
            this.btOk.Location = new Point(200, 71);
            this.btOk.Name = "btOk";
            this.btOk.Size = new Size(136, 23);
            this.btOk.TabIndex = 1;
            this.btOk.Text = "查找下一个";
            // 
            // gc
            // 
            this.gc.AppearanceCaption.Font = new Font("Tahoma", 9F, FontStyle.Bold);
            this.gc.AppearanceCaption.Options.UseFont = true;
            this.gc.Controls.Add(this.txtName);
            this.gc.Controls.Add(this.btCancel);
            this.gc.Controls.Add(this.btOk);
            this.gc.Location = new Point(110, 284);
            this.gc.Name = "gc";
            this.gc.Size = new Size(424, 106);
            this.gc.TabIndex = 3;
            this.gc.Text = " -- 关键字 -- ";
            this.gc.Visible = false;
            // 
            // txtName
            // 
            this.txtName.Location = new Point(22, 35);
            this.txtName.Name = "txtName";
            this.txtName.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.txtName.Size = new Size(384, 23);
            this.txtName.TabIndex = 2;
            // 
            // TextEditorEx
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.gc);
            this.Controls.Add(this.hscrollbar);
            this.Controls.Add(this.vscrollbar);
            this.Controls.Add(this.txtEditor);
            this.Name = "TextEditorEx";
            this.Size = new Size(609, 560);
            ((ISupportInitialize)(this.gc)).EndInit();
            this.gc.ResumeLayout(false);
            ((ISupportInitialize)(this.txtName.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// 编辑器控件
        /// </summary>
        public TextEditorControl CurrentTextEditor
        {
            get { return txtEditor; }
        }

        /// <summary>
        /// 编辑器当前编辑文本
        /// </summary>
        public override string Text
        {
            get { return txtEditor.Text; }
            // Setting goes through SetText, so the editor is refreshed after the content changes.
            set { this.SetText(value); }
        }

        /// <summary>
        /// 编辑器当前选中内容
        /// </summary>
        public string SelectedText
        {
            get { return txtEditor.ActiveTextAreaControl.TextArea.SelectionManager.SelectedText; }
        }

        /// <summary>
        /// 设置编辑器显示的文本
        /// </summary>
        /// <param name="text"></param>
        public void SetText(string text)
        {
            txtEditor.Text = text;
            txtEditor.Refresh();
        }

        /// <summary>
        /// 复制
        /// </summary>
        public void Copy()
        {
            // The clipboard handler's event-handler-style methods are called directly, with no
            // sender and no event arguments.
            txtEditor.ActiveTextAreaControl.TextArea.ClipboardHandler.Copy(null, null);
        }

        /// <summary>
        /// 剪切
        /// </summary>
        public void Cut()
        {
            txtEditor.ActiveTextAreaControl.TextArea.ClipboardHandler.Cut(null, null);
        }

        /// <summary>
        /// 粘贴
        /// </summary>
        public void Paste()
        {
            txtEditor.ActiveTextAreaControl.TextArea.ClipboardHandler.Paste(null, null);
        }

        /// <summary>
        /// 是否可以复制或剪切
        /// </summary>
        public bool CopyCutEnabled
        {
            // A selection made only of whitespace counts as nothing to copy or cut.
            get { return txtEditor.ActiveTextAreaControl.TextArea.SelectionManager.SelectedText.Trim() != ""; }
        }

        /// <summary>
        /// 是否可以粘贴
        /// </summary>
        public bool PasteEnabled
        {
            // Paste is enabled only when the clipboard holds data in the plain Text format.
            get { return Clipboard.ContainsText(TextDataFormat.Text); }
        }

        /// <summary>
        /// 保存文件
        /// </summary>
        public void SaveFile(ref string filePath, bool saveAs, string textContent)
        {
            // The save dialog appears when filePath is blank or saveAs is set, prefilled with any
            // existing path. Cancelling returns without writing and leaves filePath unchanged;
            // confirming writes the chosen name back through the ref parameter. A null filePath
            // throws at Trim.
            FileStream fs = null;
            StreamWriter sw = null;
            SaveFileDialog sfd = null;

            try
            {
                if (filePath.Trim() == "" || saveAs)
                {
                    sfd = new SaveFileDialog();

                    if (filePath.Trim() != "")
                    {
                        sfd.FileName = filePath;
                    }

                    if (DialogResult.OK != sfd.ShowDialog())
                    {
                        return;
                    }

                    filePath = sfd.FileName;
                }

                // File.Create overwrites an existing file. The text is written in the system
                // default encoding, which is also the encoding the editor is set to.
                fs = File.Create(filePath);
                sw = new StreamWriter(fs, Encoding.Default);
                sw.Write(textContent);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // The writer is closed before its stream so buffered text is flushed first; the
                // dialog is disposed whether the save finished, was cancelled or threw.
                if (sw != null)
                {
                    sw.Close();
                    sw = null;
                }

                if (fs != null)
                {
                    fs.Close();
                    fs = null;
                }

                if (sfd != null)
                {
                    sfd.Dispose();
                    sfd = null;
                }
            }
        }

        /// <summary>
        /// 设置默认关键字颜色及代码
        /// </summary>
        public void SetDefaultCodeType()
        {
            txtEditor.CodeSelect = TextEditorControl.CodeType.Default;
        }

        /// <summary>
        /// 设置关键字颜色及代码
        /// </summary>
        /// <param name="codeType"></param>
        public void SetCodeType(TextEditorControl.CodeType codeType)
        {
            txtEditor.CodeSelect = codeType;
        }

        /// <summary>
        /// 显示查找关键字窗口
        /// </summary>
        public void ShowFindDialog()
        {
            // Centers the panel in the control: with the designer sizes of 609x560 and 424x106 it
            // lands at (92, 227). The keyword box and earlier highlights are left as they were.
            int xx = (this.Width - gc.Width) / 2;
            int yy = (this.Height - gc.Height) / 2;
            gc.Location = new Point(xx, yy);
            gc.Visible = true;
        }

        /// <summary>
        /// 控件初始化
        /// </summary>
        private void ControlInit()
        {
            this.InitControlsProperties();
            // Handlers for the find panel's buttons, and for dragging the panel with the mouse.
            this.btOk.Click += new EventHandler(this.btOk_Click);
            this.btCancel.Click += new EventHandler(this.btCancel_Click);
            this.gc.MouseDown += new MouseEventHandler(this.gc_MouseDown);
            this.gc.MouseUp += new MouseEventHandler(this.gc_MouseUp);
            this.gc.MouseMove += new MouseEventHandler(this.gc_MouseMove);
        }

        /// <summary>
        /// 初始化编辑器控件属性
        /// </summary>
        private void InitControlsProperties()
        {
            // These settings override the designer values from InitializeComponent.
            txtEditor.Encoding = System.Text.Encoding.Default;
            txtEditor.ShowInvalidLines = false;
            txtEditor.ShowLineNumbers = true;
            txtEditor.ShowSpaces = false;
            txtEditor.ShowTabs = false;
            txtEditor.ShowVRuler = false;
            txtEditor.ShowEOLMarkers = false;
            txtEditor.ShowHRuler = false;
            txtEditor.CustomContextMenu = true;
            txtEditor.ActiveTextAreaControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            txtEditor.IsIconBarVisible = false;

            //重新绘制滚动条
            txtEditor.ActiveTextAreaControl.HScrollBar.ValueChanged += new EventHandler(HScrollBar_ValueChanged);
            // Two-way scroll sync. Every value change on the editor's own scroll bars updates the
            // outer DevExpress bars, and when the user scrolls an outer bar it sets the editor's
            // value.
            txtEditor.ActiveTextAreaControl.VScrollBar.ValueChanged += new EventHandler(VScrollBar_ValueChanged);
            this.hscrollbar.Scroll += new ScrollEventHandler(this.hscrollbar_Scroll);
            this.vscrollbar.Scroll += new ScrollEventHandler(this.vscrollbar_Scroll);
            // Initial ranges: the vertical maximum is copied once here, and the horizontal maximum
            // stays 100 until the editor's horizontal bar first changes.
            vscrollbar.Maximum = txtEditor.ActiveTextAreaControl.VScrollBar.Maximum;
            hscrollbar.Maximum = 100;
        }

        private void HScrollBar_ValueChanged(object sender, EventArgs e)
        {
            // Maximum is copied before Value so the new value falls within the outer bar's range;
            // the vertical handler below uses the same order.
            hscrollbar.Maximum = txtEditor.ActiveTextAreaControl.HScrollBar.Maximum;
            hscrollbar.Value = txtEditor.ActiveTextAreaControl.HScrollBar.Value;
        }

        private void VScrollBar_ValueChanged(object sender, EventArgs e)
        {
            vscrollbar.Maximum = txtEditor.ActiveTextAreaControl.VScrollBar.Maximum;
            vscrollbar.Value = txtEditor.ActiveTextAreaControl.VScrollBar.Value;
        }

        private void hscrollbar_Scroll(object sender, ScrollEventArgs e)
        {
            // e.NewValue is the position the user scrolled to; the editor's bar then raises
            // ValueChanged, which copies the value back to this bar.
            txtEditor.ActiveTextAreaControl.HScrollBar.Value = e.NewValue;
        }

        private void vscrollbar_Scroll(object sender, ScrollEventArgs e)
        {
            txtEditor.ActiveTextAreaControl.VScrollBar.Value = e.NewValue;
        }

        /// <summary>
        /// 匹配关键字
        /// </summary>
        /// <param name="keywords"></param>
        public void MatchKeywords(string keywords)
        {
            // A blank keyword returns at once, before the previous search's highlights are
            // cleared.
            if (keywords.Trim().Length == 0) { return; }

            int ln = 0;
            foundNext = false;
            // Undoes the last search: each painted word keeps its foreground, bold and italic, but
            // gets the default white background back.
            if (matchColl.Count > 0)
            {
                foreach (ParameterKeywordsmatchItem pk in matchColl)
                {
                    //只去掉匹配的背景色，保留语法着色
                    pk.Word.SyntaxColor = new HighlightColor(pk.Word.SyntaxColor.Color, defaultHc.BackgroundColor, pk.Word.SyntaxColor.Bold, pk.Word.SyntaxColor.Italic);
                }

                matchColl.Clear();
            }

            // ln counts lines from 0 in document order, the same numbering the caret's Line uses,
            // which DrawBackgroundColor compares against.
            foreach (LineSegment ls in txtEditor.ActiveTextAreaControl.TextArea.Document.LineSegmentCollection)
            {
                string lineString = txtEditor.ActiveTextAreaControl.TextArea.Document.GetText(ls.Offset, ls.Length);
                this.MatchKeywordsByString(lineString, keywords, ln, ls);
                ln++;
            }

            if (matchColl.Count > 0)
            {
                ParameterKeywordsmatchItem pk = null;
                // At most one item is flagged Focused: the first match after the caret. If none is
                // flagged, every match lies before the caret and the search wraps to the first
                // match in the document.
                foreach (ParameterKeywordsmatchItem p in matchColl)
                {
                    if (p.Focused)
                    {
                        pk = p;
                    }
                }

                pk = pk == null ? matchColl[0] : pk;
                txtEditor.ActiveTextAreaControl.TextArea.Caret.Line = pk.LineNumber;
                // The caret goes to the end of the matched word so the next search flags the
                // following match. For example, a word at column 4 with length 2 leaves the caret
                // at column 6; on the next search that word's offset 4 is below 6, so it is
                // skipped.
                txtEditor.ActiveTextAreaControl.TextArea.Caret.Column = pk.Word.Offset + pk.Word.Length;
                txtEditor.ActiveTextAreaControl.TextArea.ScrollTo(pk.LineNumber);
                // Selects the whole word that overlaps the match, which can be wider than the
                // keyword itself.
                txtEditor.ActiveTextAreaControl.TextArea.SelectionManager.SetSelection(
                    new Point(pk.Word.Offset, pk.LineNumber), new Point(pk.Word.Offset + pk.Word.Length, pk.LineNumber));
                txtEditor.Focus();
            }

            // Only word colors changed, not the text, so a full repaint is requested and committed
            // to make the new backgrounds visible.
            txtEditor.ActiveTextAreaControl.TextArea.Document.RequestUpdate(new TextAreaUpdate(TextAreaUpdateType.WholeTextArea));
            txtEditor.ActiveTextAreaControl.TextArea.Document.CommitUpdate();
        }

        /// <summary>
        /// 按正则匹配
        /// </summary>
        /// <param name="lineString"></param>
        /// <param name="keyword"></param>
        /// <param name="lineNumber"></param>
        /// <param name="ls"></param>
        private void MatchKeywordsByRegex(string lineString, string keyword, int lineNumber, LineSegment ls)
        {
            if (keyword.Trim() == "") { return; }

            foreach (Match match in Regex.Matches(lineString, keyword, RegexOptions.IgnoreCase))
            {
                DrawBackgroundColor(lineNumber, ls, match.Index, match.Length, bgColor);
            }
        }

        /// <summary>
        /// 按普通字符串匹配
        /// </summary>
        /// <param name="lineString"></param>
        /// <param name="keyword"></param>
        /// <param name="lineNumber"></param>
        /// <param name="ls"></param>
        private void MatchKeywordsByString(string lineString, string keyword, int lineNumber, LineSegment ls)
        {
            if (keyword.Trim() == "") { return; }

            int offset = 0;
            while (true)
            {
                // Both strings are lowercased, so matching ignores case; IndexOf returns -1 once
                // no match remains at or after offset.
                offset = lineString.ToLower().IndexOf(keyword.ToLower(), offset);
                if (offset < 0) { break; }

                DrawBackgroundColor(lineNumber, ls, offset, keyword.Length, bgColor);
                // Stepping past the whole keyword keeps matches from overlapping: searching "aa"
                // in "aaaa" finds offsets 0 and 2, not 1.
                offset += keyword.Length;
            }
        }

        /// <summary>
        /// 画匹配关键字背景颜色
        /// </summary>
        /// <param name="lineNumber"></param>
        /// <param name="ls"></param>
        /// <param name="offset"></param>
        /// <param name="length"></param>
        /// <param name="bgColor"></param>
        private void DrawBackgroundColor(int lineNumber, LineSegment ls, int offset, int length, Color bgColor)
        {
            bool focused;
            foreach (TextWord tw in ls.Words)
            {
                focused = false;
                // Picks each word that overlaps the match span offset..offset+length-1: either the
                // word starts inside the span, or it ends at or after the span start while
                // starting at or before it. For a match at 5 with length 3, a word at 3 with
                // length 4 covers 3..6 and passes the second test.
                if ((tw.Offset >= offset && tw.Offset <= offset + length - 1) || (tw.Offset + tw.Length - 1 >= offset && tw.Offset + length - 1 <= offset + length - 1))
                {
                    HighlightColor hc = tw.SyntaxColor;
                    // A word with no syntax color falls back to defaultHc (black text, not bold or
                    // italic), so only its background changes.
                    hc = hc == null ? this.defaultHc : hc;
                    tw.SyntaxColor = new HighlightColor(hc.Color, bgColor, hc.Bold, hc.Italic);

                    if (!foundNext)
                    {
                        // Flags only the first painted word that is on the caret line at or past
                        // the caret column, or on any later line. Words are reached in document
                        // order, so this is the next match after the caret.
                        if (lineNumber == txtEditor.ActiveTextAreaControl.TextArea.Caret.Line && tw.Offset >= txtEditor.ActiveTextAreaControl.TextArea.Caret.Column)
                        {
                            foundNext = true;
                            focused = true;
                        }
                        else if (lineNumber > txtEditor.ActiveTextAreaControl.TextArea.Caret.Line)
                        {
                            foundNext = true;
                            focused = true;
                        }
                    }

                    // Every overlapping word is recorded, flagged or not, so the next search can
                    // reset all of them.
                    matchColl.Add(new ParameterKeywordsmatchItem(lineNumber, tw, focused));
                }
            }
        }

        //关键字查找(确定)
        private void btOk_Click(object sender, EventArgs e)
        {
            // A blank keyword does nothing; otherwise the trimmed text is searched, so surrounding
            // spaces are never part of the keyword.
            if (txtName.Text.Trim().Length == 0) { return; }
            this.MatchKeywords(txtName.Text.Trim());
        }

        //关键字查找(取消)
        private void btCancel_Click(object sender, EventArgs e)
        {
            // Only hides the panel; highlights from the last search stay until the next search.
            gc.Visible = false;
        }

        //拖动框体
        private void gc_MouseMove(object sender, MouseEventArgs e)
        {
            // Right-button drags are ignored, matching the check in gc_MouseDown.
            if (e.Button == MouseButtons.Right) { return; }

            int x = 0, y = 0;
            if (mouseDown)
            {
                // e is in panel coordinates and the panel moves with the pointer, so the
                // difference from the grab point is the step since the last event. For example,
                // grabbed at (10, 5), a move to (14, 7) shifts the panel by (4, 2).
                x = e.X - mousePos.X;
                y = e.Y - mousePos.Y;
                int xx, yy;

                xx = gc.Location.X + x;
                yy = gc.Location.Y + y;
                gc.Location = new Point(xx, yy);
            }
        }

        private void gc_MouseUp(object sender, MouseEventArgs e)
        {
            // Releasing any button ends the drag.
            mouseDown = false;
        }

        private void gc_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right) { return; }

            mouseDown = true;
            // The grab point is kept in panel coordinates for gc_MouseMove.
            mousePos = new Point(e.X, e.Y);
        }
    }
}
