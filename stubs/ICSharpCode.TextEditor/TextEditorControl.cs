// 替代品（stand-in）：ICSharpCode.TextEditor 的最小可用实现，不是原产品。
// 编辑器由 RichTextBox 承担（TextArea 即 RichTextBox），只含 DEAdjuvant 调用到的成员。
// 控件层次与原产品相同：TextArea → TextAreaControl → Panel → TextEditorControl（FrmGenerateCode 依赖 Parent 链）。
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ICSharpCode.TextEditor.Document;

namespace ICSharpCode.TextEditor
{
    /// <summary>
    /// 代码编辑器控件
    /// </summary>
    public class TextEditorControl : UserControl
    {
        /// <summary>
        /// 语法着色的语言
        /// </summary>
        public enum CodeType { Default, SQL, CSharpDotNET, VisualBasicDotNET, HTML, XML, JavaScript }

        private TextAreaControl textAreaControl;
        private CodeType codeSelect = CodeType.Default;
        private Encoding encoding = Encoding.Default;
        private bool customContextMenu, isIconBarVisible, showEOLMarkers, showHRuler, showInvalidLines, showLineNumbers, showSpaces, showTabs, showVRuler;

        public TextEditorControl()
        {
            textAreaControl = new TextAreaControl();
            textAreaControl.Dock = DockStyle.Fill;
            Panel panel = new Panel();
            panel.Dock = DockStyle.Fill;
            panel.Controls.Add(textAreaControl);
            this.Controls.Add(panel);
        }

        /// <summary>
        /// 当前编辑区
        /// </summary>
        public TextAreaControl ActiveTextAreaControl
        {
            get { return textAreaControl; }
        }

        /// <summary>
        /// 着色语言：设置后按该语言的关键字重新着色
        /// </summary>
        public CodeType CodeSelect
        {
            get { return codeSelect; }
            set
            {
                codeSelect = value;
                textAreaControl.TextArea.Document.Strategy = HighlightingStrategy.Create(value);
                textAreaControl.TextArea.Repaint();
            }
        }

        /// <summary>
        /// 编辑器全文
        /// </summary>
        public override string Text
        {
            get { return textAreaControl.TextArea.Text; }
            // The setter turns "\r\n" into "\n", so after setting text that has "\r\n", reading
            // Text back gives "\n" line ends, whereas the library's setter stores the text as
            // given.
            set { textAreaControl.TextArea.SetText(value); }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            textAreaControl.TextArea.Focus();
        }

        // 以下为显示选项：替代品只保存其值
        public Encoding Encoding { get { return encoding; } set { encoding = value; } }
        public bool CustomContextMenu { get { return customContextMenu; } set { customContextMenu = value; } }
        public bool IsIconBarVisible { get { return isIconBarVisible; } set { isIconBarVisible = value; } }
        public bool ShowEOLMarkers { get { return showEOLMarkers; } set { showEOLMarkers = value; } }
        public bool ShowHRuler { get { return showHRuler; } set { showHRuler = value; } }
        public bool ShowInvalidLines { get { return showInvalidLines; } set { showInvalidLines = value; } }
        public bool ShowLineNumbers { get { return showLineNumbers; } set { showLineNumbers = value; } }
        public bool ShowSpaces { get { return showSpaces; } set { showSpaces = value; } }
        public bool ShowTabs { get { return showTabs; } set { showTabs = value; } }
        public bool ShowVRuler { get { return showVRuler; } set { showVRuler = value; } }
    }

    /// <summary>
    /// 编辑区容器：编辑区及其滚动条（滚动条跟随编辑区，设置其 Value 即滚动编辑区）
    /// </summary>
    public class TextAreaControl : Panel
    {
        private TextArea textArea;
        /// <summary>
        /// These bars are never added to Controls, so they are not shown and the RichTextBox's own
        /// scroll bars are what the user sees, whereas in the library they are visible child
        /// controls of TextAreaControl that scroll the view.
        /// </summary>
        private HScrollBar hScrollBar = new HScrollBar();
        private VScrollBar vScrollBar = new VScrollBar();
        private bool syncing;

        internal TextAreaControl()
        {
            textArea = new TextArea();
            textArea.Dock = DockStyle.Fill;
            this.Controls.Add(textArea);
            textArea.VScroll += new EventHandler(this.SyncScrollBars);
            textArea.HScroll += new EventHandler(this.SyncScrollBars);
            textArea.TextChanged += new EventHandler(this.SyncScrollBars);
            vScrollBar.ValueChanged += new EventHandler(this.ScrollBar_ValueChanged);
            hScrollBar.ValueChanged += new EventHandler(this.ScrollBar_ValueChanged);
        }

        public TextArea TextArea { get { return textArea; } }
        public HScrollBar HScrollBar { get { return hScrollBar; } }
        public VScrollBar VScrollBar { get { return vScrollBar; } }

        private void SyncScrollBars(object sender, EventArgs e)
        {
            if (syncing || textArea.Painting) { return; }
            syncing = true;
            try
            {
                int longest = 0;
                foreach (LineSegment ls in textArea.Document.LineSegmentCollection)
                {
                    longest = Math.Max(longest, ls.Length);
                }
                int top = textArea.GetCharIndexFromPosition(new Point(1, 1));
                int line = textArea.Document.GetLineNumberForOffset(top);
                vScrollBar.Maximum = textArea.Document.LineSegmentCollection.Count;
                vScrollBar.Value = Math.Min(line, vScrollBar.Maximum);
                hScrollBar.Maximum = longest;
                hScrollBar.Value = Math.Min(top - textArea.Document.LineSegmentCollection[line].Offset, longest);
            }
            finally
            {
                syncing = false;
            }
        }

        // 外部设置滚动条位置：把光标移到该行（该列）并滚动到光标处
        private void ScrollBar_ValueChanged(object sender, EventArgs e)
        {
            if (syncing) { return; }
            syncing = true;
            try
            {
                if (sender == vScrollBar)
                {
                    textArea.Caret.Line = vScrollBar.Value;
                    textArea.Caret.Column = 0;
                }
                else
                {
                    textArea.Caret.Column = hScrollBar.Value;
                }
                textArea.ScrollToCaret();
            }
            finally
            {
                syncing = false;
            }
        }
    }

    /// <summary>
    /// 编辑区：输入、选择、光标、剪贴板与着色都在这里
    /// </summary>
    public class TextArea : RichTextBox
    {
        private TextDocument document;
        private Caret caret;
        private SelectionManager selectionManager;
        private TextAreaClipboardHandler clipboardHandler;
        private bool painting;
        private int lastLength;

        internal TextArea()
        {
            this.WordWrap = false;
            this.AcceptsTab = true;
            this.DetectUrls = false;
            this.HideSelection = false;
            this.BorderStyle = BorderStyle.None;
            this.ScrollBars = RichTextBoxScrollBars.Both;
            this.Font = new Font(FontFamily.GenericMonospace, 10F);
            document = new TextDocument(this);
            caret = new Caret(this);
            selectionManager = new SelectionManager(this);
            clipboardHandler = new TextAreaClipboardHandler(this);
        }

        public TextDocument Document { get { return document; } }
        internal bool Painting { get { return painting; } }
        public Caret Caret { get { return caret; } }
        public SelectionManager SelectionManager { get { return selectionManager; } }
        public TextAreaClipboardHandler ClipboardHandler { get { return clipboardHandler; } }

        /// <summary>
        /// 在光标处插入文本（替换选中内容）
        /// </summary>
        public void InsertString(string text)
        {
            this.SelectedText = text.Replace("\r\n", "\n");
        }

        /// <summary>
        /// 滚动使指定行可见，光标与选择不变
        /// </summary>
        public void ScrollTo(int line)
        {
            int start = this.SelectionStart, length = this.SelectionLength;
            caret.Line = line;
            this.ScrollToCaret();
            this.Select(start, length);
        }

        /// <summary>
        /// 换上新文本并按当前语言着色，光标回到开头
        /// </summary>
        internal void SetText(string text)
        {
            document.SetText(text == null ? "" : text.Replace("\r\n", "\n"));
            this.Select(0, 0);
            this.Repaint();
        }

        /// <summary>
        /// 按文档各词的颜色重画全文，保留选择
        /// </summary>
        internal void Repaint()
        {
            int start = this.SelectionStart, length = this.SelectionLength;
            this.Select(0, 0);   // Mono 换 RTF 时先清空文档，滚动条随之回退时会按旧的选择计算长度而出错
            painting = true;
            try
            {
                this.Rtf = document.ToRtf(this.Font);
            }
            finally
            {
                painting = false;
            }
            lastLength = this.TextLength;
            if (this.Text != document.Text) { document.SetText(this.Text); }
            if (this.IsHandleCreated) { RepaintLines(0, document.LineSegmentCollection.Count - 1, true); }
            this.Select(Math.Min(start, lastLength), length);
            this.ScrollToCaret();
            this.OnVScroll(EventArgs.Empty);
        }

        // 只重画若干行（键入时），相邻同色的词一起设色；
        // misreadOnly：只重画 Mono 读 RTF 时着色错误的词组（见 MisreadByMono）
        private void RepaintLines(int from, int to, bool misreadOnly)
        {
            int start = this.SelectionStart, length = this.SelectionLength;
            painting = true;
            try
            {
                for (int i = Math.Max(from, 0); i <= to && i < document.LineSegmentCollection.Count; i++)
                {
                    LineSegment ls = document.LineSegmentCollection[i];
                    int w = 0;
                    while (w < ls.Words.Count)
                    {
                        TextWord first = ls.Words[w];
                        int end = first.Offset + first.Length;
                        for (w++; w < ls.Words.Count && ls.Words[w].SyntaxColor.Color == first.SyntaxColor.Color; w++)
                        {
                            end = ls.Words[w].Offset + ls.Words[w].Length;
                        }
                        if (misreadOnly && !MisreadByMono(ls.Offset + first.Offset, ls.Offset + end, ls)) { continue; }
                        this.Select(ls.Offset + first.Offset, end - first.Offset);
                        this.SelectionColor = first.SyntaxColor.Color;
                    }
                }
            }
            finally
            {
                this.Select(start, length);
                painting = false;
            }
        }

        // Mono 读 RTF 时每遇颜色切换或 \u 字符就把已读文字写成一段；只有一个字符的段不取自己的颜色而沿用前一字符的。
        // 段内后续的单字符段沿用的正是本组颜色，所以只有首段为单字符的词组要重画。
        // 词组两端的空白已在 RTF 中并入后一词组（TextDocument.ToRtf），这里按同样的边界判断。
        private bool MisreadByMono(int from, int to, LineSegment ls)
        {
            string text = document.Text;
            int start = from > ls.Offset && TextDocument.IsBlank(text[from - 1]) ? from - 1 : from;
            int end = to < ls.Offset + ls.Length && TextDocument.IsBlank(text[to - 1]) ? to - 1 : to;
            return end - start == 1 || end - start > 1 && text[start + 1] > 127;
        }

        // 键盘的复制、剪切、粘贴也走纯文本剪贴板（RichTextBox 自带的会带上 RTF，Mono 下中文会乱）
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Control | Keys.C: clipboardHandler.Copy(this, EventArgs.Empty); return true;
                case Keys.Control | Keys.X: clipboardHandler.Cut(this, EventArgs.Empty); return true;
                case Keys.Control | Keys.V: clipboardHandler.Paste(this, EventArgs.Empty); return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        // 创建句柄或换字体时 RichTextBox 会丢掉颜色，重画
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            Repaint();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            if (document != null) { Repaint(); }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            if (!painting)
            {
                int delta = this.TextLength - lastLength;
                IList<LineSegment> old = document.LineSegmentCollection;
                document.SetText(this.Text);
                lastLength = this.TextLength;
                int line = caret.Line;
                int lineDelta = document.LineSegmentCollection.Count - old.Count;
                int oldIndex = line - lineDelta;
                // 单个字符的增删只重画光标所在行及上一行；大段改动或多行注释/标签的状态改变则重画全文
                if ((delta == 1 || delta == -1) && Math.Abs(lineDelta) <= 1 && oldIndex >= 0 && oldIndex < old.Count
                    && old[oldIndex].EndState == document.LineSegmentCollection[line].EndState)
                {
                    RepaintLines(line - 1, line, false);
                }
                else
                {
                    Repaint();
                }
            }
            base.OnTextChanged(e);
        }
    }

    /// <summary>
    /// 光标：行号与列号均从 0 起；光标在选择的末端
    /// </summary>
    public class Caret
    {
        private TextArea textArea;

        internal Caret(TextArea textArea)
        {
            this.textArea = textArea;
        }

        /// <summary>
        /// Offset is private here, while the library's Caret exposes Offset publicly.
        /// </summary>
        private int Offset
        {
            get { return textArea.SelectionStart + textArea.SelectionLength; }
        }

        public int Line
        {
            get { return textArea.Document.GetLineNumberForOffset(Offset); }
            // Setting Line or Column collapses any selection to an empty one at the new caret
            // position, unlike the library, where moving the caret leaves the SelectionManager's
            // selection as it is.
            set { textArea.Select(textArea.Document.GetOffset(value, Column), 0); }
        }

        public int Column
        {
            get { return Offset - textArea.Document.LineSegmentCollection[Line].Offset; }
            set { textArea.Select(textArea.Document.GetOffset(Line, value), 0); }
        }
    }

    /// <summary>
    /// 剪贴板命令（参数不用，与事件处理方法同形）
    /// </summary>
    public class TextAreaClipboardHandler
    {
        private TextArea textArea;

        internal TextAreaClipboardHandler(TextArea textArea)
        {
            this.textArea = textArea;
        }

        public void Copy(object sender, EventArgs e)
        {
            if (textArea.SelectionLength > 0) { Clipboard.SetText(textArea.SelectedText); }
        }

        public void Cut(object sender, EventArgs e)
        {
            if (textArea.SelectionLength == 0) { return; }
            Clipboard.SetText(textArea.SelectedText);
            textArea.SelectedText = "";
        }

        public void Paste(object sender, EventArgs e)
        {
            if (Clipboard.ContainsText()) { textArea.InsertString(Clipboard.GetText()); }
        }
    }

    public enum TextAreaUpdateType { WholeTextArea }

    /// <summary>
    /// 重画请求（替代品只有整区重画一种）
    /// </summary>
    public class TextAreaUpdate
    {
        /// <summary>
        /// The type is discarded here, while the library's TextAreaUpdate keeps it in its
        /// TextAreaUpdateType property.
        /// </summary>
        public TextAreaUpdate(TextAreaUpdateType type)
        {
        }
    }
}

namespace ICSharpCode.TextEditor.Actions
{
    // 调用方只 using 此命名空间，未用其中的类型
    internal class EditActions
    {
    }
}
