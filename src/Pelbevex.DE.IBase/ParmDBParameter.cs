/*
 * Holds one database command parameter as strings: name, value and type text, plus a length and an
 * output flag. The constructors chain, each adding one field, so an unset length stays 0 and the
 * flag stays false.
 */
using System;

namespace Pelbevex.DE.IBase
{
    public class ParmDBParameter 
    {
        private string name = string.Empty;

        private string value = string.Empty;

        private string type = string.Empty;

        private bool isoutparam;

        private int length;
        public ParmDBParameter()
        {
        }

        public ParmDBParameter(string name, string value, string type)
        {
            this.name = name;
            this.value = value;
            this.type = type;
        }

        public ParmDBParameter(string name, string value, string type, int length)
            : this(name, value, type)
        {
            this.length = length;
        }


        public ParmDBParameter(string name, string value, string type, int length, bool isoutparam)
            : this(name, value, type, length)
        {
            this.isoutparam = isoutparam;
        }


        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string Name2
        {
            get { return name.Replace("@",string.Empty).Trim(); }
        }

        public string Value
        {
            get { return value; }
            set { this.value = value; }
        }

        public string Type
        {
            get { return type; }
            set { type = value; }
        }

        /// <summary>
        /// Read by SchemaFunction.OutputDBParmList to pick out output parameters.
        /// </summary>
        public bool Isoutparam
        {
            get { return isoutparam; }
            set { isoutparam = value; }
        }

        public int Length
        {
            get { return length; }
            set { length = value; }
        }

        /// <summary>
        /// Returns the name, so anything that displays the object through ToString shows its name.
        /// </summary>
        public override string ToString()
        {
            return name;
        }
    }
}
