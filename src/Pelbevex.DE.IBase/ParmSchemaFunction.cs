/*
 * Describes one parameter of a generated function: name, type text, output flag and description.
 * SchemaFunction keeps these in ParmList and splits them by Isoutparam.
 */
using System;

namespace Pelbevex.DE.IBase
{
    public class ParmSchemaFunction 
    {
        private string name = string.Empty;

        private string type = string.Empty;

        private bool isoutparam;

        private string description = string.Empty;

        /// <summary>
        /// Leaves name, type and description empty and the flag false.
        /// </summary>
        public ParmSchemaFunction()
        {
        }

        public ParmSchemaFunction(string name, string type)
        {
            this.name = name;
            this.type = type;
        }

        /// <summary>
        /// The overloads that take a string or a bool as the third argument differ only by that
        /// type; a literal such as true picks the output-flag overload.
        /// </summary>
        public ParmSchemaFunction(string name, string type, string description)
            : this(name, type)
        {
            this.description = description;
        }

        public ParmSchemaFunction(string name, string type, bool isoutparam)
            : this(name, type)
        {
            this.isoutparam = isoutparam;
        }

        public ParmSchemaFunction(string name, string type, bool isoutparam, string description)
            : this(name, type, isoutparam)
        {
            this.description = description;
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string Type
        {
            get { return type; }
            set { type = value; }
        }

        /// <summary>
        /// True puts the parameter in SchemaFunction.OutputParmList; false puts it in
        /// InputParmList.
        /// </summary>
        public bool Isoutparam
        {
            get { return isoutparam; }
            set { isoutparam = value; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public override string ToString()
        {
            return name;
        }
    }
}
