/*
 * Describes a stored procedure to generate or call: its column data, table, name, ID, execution
 * mode, procedure kind and comment. Table and SPType are the same inputs that
 * BIUtility.GetProcedureName takes.
 */
using System.Data;

namespace Pelbevex.DE.IBase
{
    public class ParmGenerateProcedure 
    {
        private DataSet dataColumns;

        private string table = string.Empty;

        private string name = string.Empty;

        private string id = string.Empty;

        private ExecModes execMode = ExecModes.None;

        private SPTypes spType = SPTypes.None;

        private string comment = string.Empty;


        /// <summary>
        /// Private, so every instance comes from one of the two public constructors.
        /// </summary>
        private ParmGenerateProcedure()
        {
        }

        /// <summary>
        /// Sets only the name and ID. DataColumns stays null, Table and Comment stay empty, and
        /// ExecMode and SPType stay None.
        /// </summary>
        public ParmGenerateProcedure(string name, string id)
        {
            this.name = name;
            this.id = id;
        }

        /// <summary>
        /// Sets every field except the ID, which stays empty.
        /// </summary>
        public ParmGenerateProcedure(DataSet dataColumns, string table
            , string name, ExecModes execMode, SPTypes spType, string comment)
        {
            this.dataColumns = dataColumns;
            this.table = table;
            this.name = name;
            this.execMode = execMode;
            this.spType = spType;
            this.comment = comment;
        }

        public DataSet DataColumns
        {
            get { return dataColumns; }
            set { dataColumns = value; }
        }

        public string Table
        {
            get { return table; }
            set { table = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string ID
        {
            get { return id; }
            set { id = value; }
        }

        public ExecModes ExecMode
        {
            get { return execMode; }
            set { execMode = value; }
        }

        public SPTypes SPType
        {
            get { return spType; }
            set { spType = value; }
        }

        public string Comment
        {
            get { return comment; }
            set { comment = value; }
        }

        #region ToString
        /// <summary>
        /// Returns the name, so anything that lists the object through ToString shows it.
        /// </summary>
        public override string ToString()
        {
            return name;
        }
        #endregion
    }
}
