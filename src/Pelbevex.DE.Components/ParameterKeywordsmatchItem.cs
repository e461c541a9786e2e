/*
 * Holds one word match in an ICSharpCode text editor document: the matched TextWord, its line, its
 * character offset and length, and whether it is focused. It is a plain mutable record with no
 * checks on its values, and ToString gives a one-line summary.
 */
using ICSharpCode.TextEditor.Document;

namespace Pelbevex.DE.Components
{
    /// <summary>
    /// 查询关键字非关键字匹配对象数据模型
    /// </summary>
    public class ParameterKeywordsmatchItem
    {
        /// <summary>
        /// Leaves word null, the numbers at 0 and focused false until the properties fill them in.
        /// </summary>
        public ParameterKeywordsmatchItem()
        {

        }
        /// <summary>
        /// 构造方法  
        /// </summary>
        /// <param name="lineNumber">匹配行</param>
        /// <param name="word">匹配单词</param>
        /// <param name="focused">是否选中</param>
        public ParameterKeywordsmatchItem(int lineNumber, TextWord word,bool focused)
        {
            // This form leaves offset and length at 0, so ToString reports both as 0.
            this.lineNumber = lineNumber;
            this.word = word;
            this.focused = focused;
        }

        /// <summary>
        /// 完整构造方法  
        /// </summary>
        /// <param name="lineNumber">匹配行</param>
        /// <param name="word">匹配单词</param>
        /// <param name="offset">匹配字符偏移量</param>
        /// <param name="length">匹配字符的长度</param>
        /// <param name="focused">是否选中</param>
        public ParameterKeywordsmatchItem(int lineNumber, TextWord word,bool focused, int offset, int length)
        {
            this.lineNumber = lineNumber;
            this.word = word;
            this.offset = offset;
            this.length = length;
            this.focused = focused;
        }

        /// <summary>
        /// 匹配单词
        /// </summary>
        private TextWord word;
        public TextWord Word
        {
            get { return word; }
            set { word = value; }
        }

        /// <summary>
        /// 匹配行
        /// </summary>
        private int lineNumber;
        public int LineNumber
        {
            get { return lineNumber; }
            set { lineNumber = value; }
        }

        /// <summary>
        /// 匹配字符偏移量
        /// </summary>
        private int offset;
        public int Offset
        {
            get { return offset; }
            set { offset = value; }
        }

        /// <summary>
        /// 匹配字符的长度
        /// </summary>
        private int length;
        public int Length
        {
            get { return length; }
            set { length = value; }
        }

        /// <summary>
        /// 是否选中
        /// </summary>

        private bool focused;
        public bool Focused
        {
            get { return focused; }
            set { focused = value; }
        }

        public override string ToString()
        {
            return "行：" + lineNumber.ToString() + " 匹配字符偏移量：" + offset + " 匹配字符的长度：" + length;
        }
    }
}
