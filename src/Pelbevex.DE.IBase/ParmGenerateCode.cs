/*
 * Carries one piece of generated code with its caption, class name, namespace text and related
 * strings. The caption is fixed at construction; it is the key BIUtility.GetParmGenerateCode
 * matches and the text ToString shows.
 */
namespace Pelbevex.DE.IBase
{
    public class ParmGenerateCode 
    {
        private string caption = string.Empty;
        public ParmGenerateCode(string caption)
        {
            this.caption = caption;
        }

        /// <summary>
        /// Read-only, so changing a caption means building a new instance.
        /// </summary>
        public string Caption
        {
            get { return caption; }
        }

        private string className = string.Empty;

        public string ClassName
        {
            set { className = value; }
            get { return className; }
        }

        private string namdspace = string.Empty;

        public string Namdspace
        {
            get { return namdspace; }
            set { namdspace = value; }
        }


        private string code = string.Empty;

        public string Code
        {
            get { return code; }
            set { code = value; }
        }

        /// <summary>
        /// Starts true; every other field starts as an empty string.
        /// </summary>
        private bool saveBySelf = true;

        public bool SaveBySelf
        {
            get { return saveBySelf; }
            set { saveBySelf = value; }
        }


        private string bittyCode = string.Empty;

        public string BittyCode
        {
            get { return bittyCode; }
            set { bittyCode = value; }
        }

        private string bittyCodeReplacemen = string.Empty;

        public string BittyCodeReplacemen
        {
            get { return bittyCodeReplacemen; }
            set { bittyCodeReplacemen = value; }
        }

        public override string ToString()
        {
            return caption;
        }
    }
}
