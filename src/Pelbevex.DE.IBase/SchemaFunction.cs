/*
 * Describes one function to be generated: its name, type text, summary, remarks and returns text,
 * backing procedure, CRUD kind, execution mode, code generation type and visibility, plus its
 * parameter lists. ParmList and DBParmList are the stored lists. OutputParmList, InputParmList and
 * OutputDBParmList are rebuilt from them on every read by filtering on each item's Isoutparam
 * flag. GetParm looks up a parameter by name in ParmList.
 */
using System;
using System.Collections.Generic;

namespace Pelbevex.DE.IBase
{
    public class SchemaFunction
    {
        /// <summary>
        /// Null until ParmGP is set; no constructor assigns it.
        /// </summary>
        private ParmGenerateProcedure parmGP;


        private bool repeat;

        /// <summary>
        /// outputParmList, inputParmList and outputDBParmList hold only the last result of their
        /// getters and are replaced on each read.
        /// </summary>
        private List<ParmSchemaFunction> outputParmList; 

        private List<ParmSchemaFunction> inputParmList;

        private List<ParmDBParameter> outputDBParmList;

        private string iterativeDevice = string.Empty;


        private ExecModes execMode = ExecModes.None;

        private string name = string.Empty;

        private string type = string.Empty;

        private string summary = string.Empty;

        private string remarks = string.Empty;

        private string returns = string.Empty;

        private string procedure = string.Empty;

        private CRUD crud = CRUD.None;

        /// <summary>
        /// Starts as an empty list, but the setter accepts null, after which GetParm and the
        /// derived list getters throw.
        /// </summary>
        private List<ParmSchemaFunction> parmList = new List<ParmSchemaFunction>();

        private List<ParmDBParameter> dbparmList = new List<ParmDBParameter>();

        private GenerateCodeTypes generateCodeType = GenerateCodeTypes.None;

        /// <summary>
        /// Defaults to _public, while ExecMode, Crud and GenerateCodeType default to None.
        /// </summary>
        private VisitLevels visitLevel = VisitLevels._public;


        public SchemaFunction()
        {
        }

        /// <summary>
        /// Each longer constructor chains to this one and adds one more text field.
        /// </summary>
        public SchemaFunction(string name, string type)
        {
            this.name = name;
            this.type = type;
        }

        public SchemaFunction(string name, string type, string summary)
            : this(name, type)
        {
            this.summary = summary;
        }

        public SchemaFunction(string name, string type, string summary, string returns)
            : this(name, type, summary)
        {
            this.returns = returns;
        }

        public bool Repeat
        {
            get { return repeat; }
            set { repeat = value; }
        }


        public ExecModes ExecMode
        {
            get { return execMode; }
            set { execMode = value; }
        }

        public string IterativeDevice
        {
            get { return iterativeDevice; }
            set { iterativeDevice = value; }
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

        public string Summary
        {
            get { return summary; }
            set { summary = value; }
        }

        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }

        public string Returns
        {
            get { return returns; }
            set { returns = value; }
        }

        public string Procedure
        {
            get { return procedure; }
            set { procedure = value; }
        }

        public ParmGenerateProcedure ParmGP
        {
            get { return parmGP; }
            set {
                parmGP = value;
            }
        }

        public CRUD Crud
        {
            get { return crud; }
            set { crud = value; }
        }

        public List<ParmSchemaFunction> ParmList
        {
            get { return parmList; }
            set { parmList = value; }
        }

        public List<ParmDBParameter> DBParmList
        {
            get { return dbparmList; }
            set { dbparmList = value; }
        }

        public GenerateCodeTypes GenerateCodeType
        {
            get { return generateCodeType; }
            set { generateCodeType = value; }
        }

        public VisitLevels VisitLevel
        {
            get { return visitLevel; }
            set { visitLevel = value; }
        }

        /// <summary>
        /// Returns the first parameter whose trimmed, lower-cased Name equals the trimmed,
        /// lower-cased name, or null; for example 'ID ' finds 'id'.
        /// </summary>
        public ParmSchemaFunction GetParm(string name)
        {
            foreach (ParmSchemaFunction item in parmList)
            {
                if (item.Name.Trim().ToLower() == name.Trim().ToLower())
                    return item;
            }
            return null;
        }


        /// <summary>
        /// Builds a new list on each read, so adding to or removing from it leaves ParmList
        /// unchanged, though the items are the same objects. With parameters a (input), b (output)
        /// and c (input), this gives [b] and InputParmList gives [a, c], so each parameter falls in
        /// exactly one of the two lists, in ParmList order.
        /// </summary>
        public List<ParmSchemaFunction> OutputParmList
        {
            get
            {
                outputParmList = new List<ParmSchemaFunction>();
                foreach (ParmSchemaFunction item in parmList)
                {
                    if (item.Isoutparam)
                    {
                        outputParmList.Add(item);
                    }
                }
                return outputParmList;
            }
        }

        public List<ParmSchemaFunction> InputParmList
        {
            get
            {
                inputParmList = new List<ParmSchemaFunction>();
                foreach (ParmSchemaFunction item in parmList)
                {
                    if (!item.Isoutparam)
                    {
                        inputParmList.Add(item);
                    }
                }
                return inputParmList;
            }
        }

        /// <summary>
        /// Filters DBParmList the same way; DBParmList has no matching input list.
        /// </summary>
        public List<ParmDBParameter> OutputDBParmList
        {
            get
            {
                outputDBParmList = new List<ParmDBParameter>();
                foreach (ParmDBParameter item in dbparmList)
                {
                    if (item.Isoutparam)
                    {
                        outputDBParmList.Add(item);
                    }
                }
                return outputDBParmList;
            }
        }

        public override string ToString()
        {
            return name;
        }
    }

}
