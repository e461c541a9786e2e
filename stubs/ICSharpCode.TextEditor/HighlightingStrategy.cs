// 替代品（stand-in）：ICSharpCode.TextEditor 语法着色的最小可用实现，不是原产品。
// 每种语言一张关键字表及其注释、字符串写法；HTML、XML 按标签着色。
using System;
using System.Collections.Generic;
using System.Drawing;

namespace ICSharpCode.TextEditor.Document
{
    /// <summary>
    /// 一种语言的着色规则：把文本分成行和词，并给每个词定颜色
    /// </summary>
    internal class HighlightingStrategy
    {
        private static readonly HighlightColor Plain = new HighlightColor(Color.Black, Color.White, false, false);
        private static readonly HighlightColor Keyword = new HighlightColor(Color.Blue, Color.White, false, false);
        private static readonly HighlightColor Comment = new HighlightColor(Color.Green, Color.White, false, false);
        private static readonly HighlightColor Literal = new HighlightColor(Color.Red, Color.White, false, false);
        private static readonly HighlightColor TagMark = new HighlightColor(Color.Blue, Color.White, false, false);
        private static readonly HighlightColor TagName = new HighlightColor(Color.Maroon, Color.White, false, false);
        private static readonly HighlightColor Attribute = new HighlightColor(Color.Red, Color.White, false, false);

        private const string Sql = "ADD ALL ALTER AND ANY AS ASC AUTO_INCREMENT AVG BEGIN BETWEEN BIGINT BINARY BIT BLOB BY CASCADE CASE CAST CHAR CHECK CLOSE COLUMN COMMIT CONSTRAINT CONVERT COUNT CREATE CROSS CURSOR DATABASE DATE DATETIME DEALLOCATE DECIMAL DECLARE DEFAULT DELETE DESC DISTINCT DOUBLE DROP ELSE END ENGINE EXEC EXECUTE EXISTS FETCH FLOAT FOR FOREIGN FROM FULL FUNCTION GETDATE GO GRANT GROUP HAVING IDENTITY IF IN INDEX INNER INSERT INT INTEGER INTO IS ISNULL JOIN KEY LEFT LIKE LIMIT MAX MIN MONEY NCHAR NEXT NOCOUNT NOT NTEXT NULL NUMERIC NVARCHAR OF OFF ON OPEN OR ORDER OUT OUTER OUTPUT PRIMARY PROC PROCEDURE REAL REFERENCES RETURN RETURNS REVOKE RIGHT ROLLBACK SELECT SET SMALLINT SUM TABLE TEXT THEN TINYINT TOP TRAN TRANSACTION TRIGGER TRUNCATE UNION UNIQUE UNIQUEIDENTIFIER UPDATE USE VALUES VARBINARY VARCHAR VIEW WHEN WHERE WHILE WITH";
        private const string CSharp = "abstract as base bool break byte case catch char checked class const continue decimal default delegate do double else enum event explicit extern false finally fixed float for foreach get goto if implicit in int interface internal is lock long namespace new null object operator out override params partial private protected public readonly ref return sbyte sealed set short sizeof stackalloc static string struct switch this throw true try typeof uint ulong unchecked unsafe ushort using value var virtual void volatile while";
        private const string VB = "AddHandler AddressOf And AndAlso As Boolean ByRef Byte ByVal Call Case Catch CBool CDate CDbl CInt Class CLng CObj Const CStr CType Date Decimal Declare Default Delegate Dim DirectCast Do Double Each Else ElseIf End Enum Erase Error Event Exit False Finally For Friend Function Get GetType GoTo Handles If Implements Imports In Inherits Integer Interface Is IsNot Let Lib Like Long Loop Me Mod Module MustInherit MustOverride MyBase MyClass Namespace New Next Not Nothing NotInheritable NotOverridable Object Of On Option Optional Or OrElse Overloads Overridable Overrides ParamArray Partial Private Property Protected Public RaiseEvent ReadOnly ReDim RemoveHandler Resume Return Select Set Shadows Shared Short Single Static Step Stop String Structure Sub SyncLock Then Throw To True Try TryCast TypeOf Using When While With WithEvents WriteOnly Xor";
        private const string JavaScript = "break case catch class const continue debugger default delete do else export extends false finally for function if import in instanceof let new null return super switch this throw true try typeof undefined var void while with yield";

        private Dictionary<string, bool> keywords;
        private string lineComment, blockStart, blockEnd, quotes = "";
        private bool escapes, markup;

        private HighlightingStrategy(string words, bool ignoreCase)
        {
            keywords = new Dictionary<string, bool>(ignoreCase ? StringComparer.OrdinalIgnoreCase : StringComparer.Ordinal);
            foreach (string word in words.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                keywords[word] = true;
            }
        }

        /// <summary>
        /// 取某种语言的着色规则
        /// </summary>
        public static HighlightingStrategy Create(TextEditorControl.CodeType codeType)
        {
            // The keyword lists and the comment and string rules are fixed in code for each
            // CodeType, whereas the library reads its highlighting definitions from XML
            // syntax-mode files.
            HighlightingStrategy hs;
            switch (codeType)
            {
                case TextEditorControl.CodeType.SQL:
                    hs = new HighlightingStrategy(Sql, true);
                    hs.lineComment = "--"; hs.blockStart = "/*"; hs.blockEnd = "*/"; hs.quotes = "'";
                    break;
                case TextEditorControl.CodeType.CSharpDotNET:
                case TextEditorControl.CodeType.JavaScript:
                    hs = new HighlightingStrategy(codeType == TextEditorControl.CodeType.JavaScript ? JavaScript : CSharp, false);
                    hs.lineComment = "//"; hs.blockStart = "/*"; hs.blockEnd = "*/"; hs.quotes = "\"'"; hs.escapes = true;
                    break;
                case TextEditorControl.CodeType.VisualBasicDotNET:
                    hs = new HighlightingStrategy(VB, true);
                    hs.lineComment = "'"; hs.quotes = "\"";
                    break;
                case TextEditorControl.CodeType.HTML:
                case TextEditorControl.CodeType.XML:
                    hs = new HighlightingStrategy("", false);
                    hs.blockStart = "<!--"; hs.blockEnd = "-->"; hs.quotes = "\"'"; hs.markup = true;
                    break;
                default:
                    hs = new HighlightingStrategy("", false);
                    break;
            }
            return hs;
        }

        /// <summary>
        /// 分行、分词并着色（行以 \n 分隔）
        /// </summary>
        public List<LineSegment> Split(string text)
        {
            List<LineSegment> lines = new List<LineSegment>();
            int state = 0, start = 0;
            while (true)
            {
                // Only '\n' ends a line here, so a lone '\r' stays inside its line and a '\r'
                // before '\n' counts in Length, whereas the library's line manager also takes
                // "\r\n" and a lone '\r' as line ends.
                int end = text.IndexOf('\n', start);
                LineSegment ls = new LineSegment(start, (end < 0 ? text.Length : end) - start);
                state = ColorLine(text, ls, state);
                ls.EndState = state;
                lines.Add(ls);
                if (end < 0) { break; }
                start = end + 1;
            }
            return lines;
        }

        private const int InComment = 1, InTag = 2;

        // 给一行分词着色；state 为行首状态，返回行末状态
        private int ColorLine(string text, LineSegment ls, int state)
        {
            int i = ls.Offset, end = ls.Offset + ls.Length;
            bool tagNameNext = false;
            while (i < end)
            {
                char c = text[i];
                int stop;
                if (state == InComment)
                {
                    int close = text.IndexOf(blockEnd, i, end - i, StringComparison.Ordinal);
                    stop = close < 0 ? end : close + blockEnd.Length;
                    AddWords(text, ls, i, stop, Comment);
                    if (close >= 0) { state = 0; }
                }
                else if (blockStart != null && state == 0 && string.CompareOrdinal(text, i, blockStart, 0, blockStart.Length) == 0)
                {
                    state = InComment;
                    continue;
                }
                else if (lineComment != null && string.CompareOrdinal(text, i, lineComment, 0, lineComment.Length) == 0)
                {
                    stop = end;
                    AddWords(text, ls, i, stop, Comment);
                }
                else if (quotes.IndexOf(c) >= 0 && (!markup || state == InTag))
                {
                    stop = i + 1;
                    while (stop < end && text[stop] != c) { stop += escapes && text[stop] == '\\' ? 2 : 1; }
                    stop = Math.Min(stop + 1, end);
                    AddWords(text, ls, i, stop, markup ? TagMark : Literal);
                }
                else if (markup && (c == '<' && state == 0 || c == '>' && state == InTag))
                {
                    state = c == '<' ? InTag : 0;
                    tagNameNext = c == '<';
                    stop = i + 1;
                    ls.Words.Add(new TextWord(i - ls.Offset, 1, TagMark));
                }
                else
                {
                    stop = WordEnd(text, i, end);
                    HighlightColor hc = Plain;
                    if (state == InTag)
                    {
                        hc = !IsWordChar(c) ? TagMark : tagNameNext ? TagName : Attribute;
                        tagNameNext = tagNameNext && !IsWordChar(c);
                    }
                    else if (IsWordChar(c) && keywords.ContainsKey(text.Substring(i, stop - i)))
                    {
                        hc = Keyword;
                    }
                    ls.Words.Add(new TextWord(i - ls.Offset, stop - i, hc));
                }
                i = stop;
            }
            return state;
        }

        // 把 [from, to) 分成词，同一颜色
        private static void AddWords(string text, LineSegment ls, int from, int to, HighlightColor hc)
        {
            while (from < to)
            {
                int stop = Math.Min(WordEnd(text, from, to), to);
                ls.Words.Add(new TextWord(from - ls.Offset, stop - from, hc));
                from = stop;
            }
        }

        // 词由字母、数字、下划线连成；其余字符（空白、标点）各自成词
        private static int WordEnd(string text, int i, int end)
        {
            if (!IsWordChar(text[i])) { return i + 1; }
            while (i < end && IsWordChar(text[i])) { i++; }
            return i;
        }

        private static bool IsWordChar(char c)
        {
            return char.IsLetterOrDigit(c) || c == '_';
        }
    }
}
