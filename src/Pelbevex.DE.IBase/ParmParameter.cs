/*
 * Holds one parameter for executing a command: its value as an object, a separate slot for an
 * output value, the output flag, the length and the database type text, plus TextField and
 * ValueField strings. Every field starts empty, null, 0 or false.
 */
namespace Pelbevex.DE.IBase
{
    public class ParmParameter 
    {
        private string dbType = "";
        private string textField = "";
        private string valueField = "";
        public ParmParameter()
        {
        }

        /// <summary>
        /// Kept apart from OutputValue, so setting one does not change the other.
        /// </summary>
        private object objectValue;

        public object ObjectValue
        {
            get { return objectValue; }
            set { objectValue = value; }
        }

        private bool isoutparam;

        public bool Isoutparam
        {
            get { return isoutparam; }
            set { isoutparam = value; }
        }

        private object outputValue;

        public object OutputValue
        {
            get { return outputValue; }
            set { outputValue = value; }
        }

        private int length;

        public int Length
        {
            get { return length; }
            set { length = value; }
        }

        public string DbType
        {
            get { return dbType; }
            set { dbType = value; }
        }

        public string TextField
        {
            get { return textField; }
            set { textField = value; }
        }
        public string ValueField
        {
            get { return valueField; }
            set { valueField = value; }
        }
    }
}
