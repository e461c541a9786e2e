/*
 * Read-only text and value pair for list controls. ToString returns the text, so a list shows it,
 * while ValueField keeps the key that is read back after a selection.
 */
namespace Pelbevex.DE.Common
{
    /// <summary>
    /// 列表项参数类：显示文本与对应的值
    /// </summary>
    public class ParmItem
    {
        private string textField = string.Empty;
        private string valueField = string.Empty;

        /// <summary>
        /// Null arguments replace the empty-string defaults, so the properties can return null.
        /// </summary>
        public ParmItem(string textField, string valueField)
        {
            this.textField = textField;
            this.valueField = valueField;
        }

        public string TextField
        {
            get { return textField; }
        }

        public string ValueField
        {
            get { return valueField; }
        }

        public override string ToString()
        {
            return textField;
        }
    }
}
