/*
 * Plain key/value pair whose two strings start empty and can be set through the constructor or the
 * properties; nothing in it checks or changes them.
 */
namespace Pelbevex.DE.Configuration
{
    /// <summary>
    /// 键值参数类
    /// </summary>
    public class ParmKeyvalue
    {
        public ParmKeyvalue() { }

        public ParmKeyvalue(string key, string value)
        {
            this.key = key;
            this.value = value;
        }

        private string key = "";
        public string Key
        {
            get { return key; }
            set { key = value; }
        }

        private string value = "";
        public string Value
        {
            get { return value; }
            set { this.value = value; }
        }
    }
}
