// 替代品（stand-in）：ICSharpCode.TextEditor 文档模型的最小可用实现，不是原产品。
// 文档按行（LineSegment）和词（TextWord）保存编辑区文本，每个词带着色（HighlightColor），编辑区按它重画。
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;

namespace ICSharpCode.TextEditor.Document
{
    /// <summary>
    /// 文字颜色：前景、背景、粗体、斜体
    /// </summary>
    public class HighlightColor
    {
        private Color color, backgroundColor;
        private bool bold, italic;

        public HighlightColor(Color color, Color backgroundColor, bool bold, bool italic)
        {
            this.color = color;
            this.backgroundColor = backgroundColor;
            this.bold = bold;
            this.italic = italic;
        }

        public Color Color { get { return color; } }
        public Color BackgroundColor { get { return backgroundColor; } }
        public bool Bold { get { return bold; } }
        public bool Italic { get { return italic; } }
    }

    /// <summary>
    /// 行中的一个词（或一个空白、标点字符）；Offset 为行内偏移
    /// </summary>
    public class TextWord
    {
        private int offset, length;
        private HighlightColor syntaxColor;

        internal TextWord(int offset, int length, HighlightColor syntaxColor)
        {
            this.offset = offset;
            this.length = length;
            this.syntaxColor = syntaxColor;
        }

        public int Offset { get { return offset; } }
        public int Length { get { return length; } }
        public HighlightColor SyntaxColor { get { return syntaxColor; } set { syntaxColor = value; } }
    }

    /// <summary>
    /// 一行：Offset 为全文偏移，Length 不含换行符
    /// </summary>
    public class LineSegment
    {
        private int offset, length, endState;
        private List<TextWord> words = new List<TextWord>();

        internal LineSegment(int offset, int length)
        {
            this.offset = offset;
            this.length = length;
        }

        public int Offset { get { return offset; } }
        public int Length { get { return length; } }
        public List<TextWord> Words { get { return words; } }

        // 行末的着色状态（是否仍在多行注释或标签中）
        internal int EndState { get { return endState; } set { endState = value; } }
    }

    /// <summary>
    /// 编辑区的文档
    /// </summary>
    public class TextDocument
    {
        private TextArea textArea;
        private string text = "";
        private List<LineSegment> lines;
        private HighlightingStrategy strategy = HighlightingStrategy.Create(TextEditorControl.CodeType.Default);
        private bool updateRequested;

        internal TextDocument(TextArea textArea)
        {
            this.textArea = textArea;
            SetText("");
        }

        internal string Text { get { return text; } }

        internal HighlightingStrategy Strategy
        {
            get { return strategy; }
            set { strategy = value; SetText(text); }
        }

        /// <summary>
        /// 所有行
        /// </summary>
        public IList<LineSegment> LineSegmentCollection { get { return lines; } }

        public string GetText(int offset, int length)
        {
            return text.Substring(offset, length);
        }

        /// <summary>
        /// The update argument is ignored here: a request only sets a flag, and CommitUpdate then
        /// recolours the whole area, whereas the library keeps a queue of the requested updates.
        /// </summary>
        public void RequestUpdate(TextAreaUpdate update)
        {
            updateRequested = true;
        }

        /// <summary>
        /// 按各词当前的颜色重画编辑区
        /// </summary>
        public void CommitUpdate()
        {
            if (!updateRequested) { return; }
            updateRequested = false;
            textArea.Repaint();
        }

        // 换上新文本：分行、分词并着色
        internal void SetText(string newText)
        {
            text = newText;
            lines = strategy.Split(text);
        }

        internal int GetLineNumberForOffset(int offset)
        {
            int i = lines.Count - 1;
            while (i > 0 && lines[i].Offset > offset) { i--; }
            return i;
        }

        internal int GetOffset(int line, int column)
        {
            LineSegment ls = lines[Math.Max(0, Math.Min(line, lines.Count - 1))];
            return ls.Offset + Math.Max(0, Math.Min(column, ls.Length));
        }

        // 生成带颜色的 RTF（前景色、背景色、粗体、斜体）
        internal string ToRtf(Font font)
        {
            List<Color> colors = new List<Color>();
            StringBuilder body = new StringBuilder();
            HighlightColor current = null;
            for (int i = 0; i < lines.Count; i++)
            {
                if (i > 0) { body.Append("\\par "); }
                List<TextWord> words = lines[i].Words;
                for (int w = 0; w < words.Count; w++)
                {
                    TextWord word = words[w];
                    HighlightColor hc = word.SyntaxColor;
                    // 词组前的空白随后面的词组着色（Mono 读 RTF 的单字符段问题，见 TextArea.MisreadByMono）
                    if (w + 1 < words.Count && IsBlank(text[lines[i].Offset + word.Offset]) && words[w + 1].SyntaxColor.Color != hc.Color)
                    {
                        hc = words[w + 1].SyntaxColor;
                    }
                    if (current == null || hc.Color != current.Color || hc.BackgroundColor != current.BackgroundColor
                        || hc.Bold != current.Bold || hc.Italic != current.Italic)
                    {
                        body.Append("\\cf").Append(ColorIndex(colors, hc.Color));
                        body.Append("\\highlight").Append(ColorIndex(colors, hc.BackgroundColor));
                        body.Append(hc.Bold ? "\\b" : "\\b0").Append(hc.Italic ? "\\i " : "\\i0 ");
                        current = hc;
                    }
                    for (int c = lines[i].Offset + word.Offset; c < lines[i].Offset + word.Offset + word.Length; c++)
                    {
                        char ch = text[c];
                        if (ch == '\\' || ch == '{' || ch == '}') { body.Append('\\').Append(ch); }
                        else if (ch == '\t') { body.Append("\\tab "); }
                        else if (ch > 127) { body.Append("\\u").Append((short)ch).Append('?'); }
                        else { body.Append(ch); }
                    }
                }
            }

            StringBuilder rtf = new StringBuilder("{\\rtf1\\ansi\\deff0\\uc1{\\fonttbl{\\f0 ");
            rtf.Append(font.Name).Append(";}}{\\colortbl ;");
            foreach (Color color in colors)
            {
                rtf.Append("\\red").Append(color.R).Append("\\green").Append(color.G).Append("\\blue").Append(color.B).Append(';');
            }
            rtf.Append("}\\f0\\fs").Append((int)Math.Round(font.SizeInPoints * 2)).Append(' ');
            return rtf.Append(body).Append('}').ToString();
        }

        internal static bool IsBlank(char c)
        {
            return c == ' ' || c == '\t';
        }

        private static int ColorIndex(List<Color> colors, Color color)
        {
            int i = colors.FindIndex(delegate(Color c) { return c.ToArgb() == color.ToArgb(); });
            if (i < 0) { colors.Add(color); i = colors.Count - 1; }
            return i + 1;
        }
    }

    /// <summary>
    /// 选择：点的 X 为列、Y 为行，均从 0 起
    /// </summary>
    public class SelectionManager
    {
        private TextArea textArea;

        internal SelectionManager(TextArea textArea)
        {
            this.textArea = textArea;
        }

        public string SelectedText
        {
            get { return textArea.SelectedText; }
        }

        public void SetSelection(Point startPosition, Point endPosition)
        {
            int start = textArea.Document.GetOffset(startPosition.Y, startPosition.X);
            int end = textArea.Document.GetOffset(endPosition.Y, endPosition.X);
            textArea.Select(Math.Min(start, end), Math.Abs(end - start));
        }
    }
}
