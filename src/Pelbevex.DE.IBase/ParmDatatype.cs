/*
 * Describes one data type and the limits that apply to a column of that type: whether it takes
 * precision, decimal digits or identity, and default, minimum and maximum values for precision,
 * decimal digits and length. DataTypeCollection keeps a list of these and finds one by Name. No
 * member checks that minimum, default and maximum are in order.
 */
namespace Pelbevex.DE.IBase
{
    public class ParmDatatype
    {
        private string name = "";
        private bool havePrecision;

        private bool haveDecimaldigit;

        private bool haveIdentity;

        private bool allowChangeLength;

        private int defaultPrecision;

        private int maxPrecision;

        private int minPrecision;

        private int defaultDecimaldigit;

        private int maxDecimaldigit;

        private int minDecimaldigit;

        private int defaultLength;

        private int minLength;

        private int maxLength;

        /// <summary>
        /// Leaves every flag false, every limit 0 and the name empty.
        /// </summary>
        public ParmDatatype()
        {
        }

        /// <summary>
        /// Argument order differs by group: precision and decimal digits go default, max, min, but
        /// length goes default, min, max, so swapping two arguments silently swaps limits.
        /// </summary>
        public ParmDatatype(string name, bool havePrecision
            , int defaultPrecision, int maxPrecision, int minPrecision, bool haveDecimaldigit
            , int defaultDecimaldigit, int maxDecimaldigit, int minDecimaldigit
            , bool haveIdentity, int defaultLength
            , int minLength, int maxLength)
        {
            this.name = name;
            this.havePrecision = havePrecision;
            this.haveDecimaldigit = haveDecimaldigit;
            this.haveIdentity = haveIdentity;
            this.defaultPrecision = defaultPrecision;
            this.maxPrecision = maxPrecision;
            this.minPrecision = minPrecision;
            this.defaultDecimaldigit = defaultDecimaldigit;
            this.maxDecimaldigit = maxDecimaldigit;
            this.minDecimaldigit = minDecimaldigit;
            this.defaultLength = defaultLength;
            this.minLength = minLength;
            this.maxLength = maxLength;
        }

        /// <summary>
        /// The key used by the DataTypeCollection indexer, which compares it trimmed and
        /// case-insensitively.
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        /// <summary>
        /// 是否有精度
        /// </summary>
        public bool HavePrecision
        {
            get { return havePrecision; }
            set { havePrecision = value; }
        }

        public bool HaveDecimaldigit
        {
            get { return haveDecimaldigit; }
            set { haveDecimaldigit = value; }
        }

        public bool HaveIdentity
        {
            get { return haveIdentity; }
            set { haveIdentity = value; }
        }


        public int DefaultPrecision
        {
            get { return defaultPrecision; }
            set { defaultPrecision = value; }
        }

        public int MaxPrecision
        {
            get { return maxPrecision; }
            set { maxPrecision = value; }
        }

        public int MinPrecision
        {
            get { return minPrecision; }
            set { minPrecision = value; }
        }

        public int DefaultDecimaldigit
        {
            get { return defaultDecimaldigit; }
            set { defaultDecimaldigit = value; }
        }

        public int MaxDecimaldigit
        {
            get { return maxDecimaldigit; }
            set { maxDecimaldigit = value; }
        }

        public int MinDecimaldigit
        {
            get { return minDecimaldigit; }
            set { minDecimaldigit = value; }
        }

        public int DefaultLength
        {
            get { return defaultLength; }
            set { defaultLength = value; }
        }



        /// <summary>
        /// Has no constructor parameter, so it stays false for objects built with either
        /// constructor until it is set here.
        /// </summary>
        public bool AllowChangeLength
        {
            get { return allowChangeLength; }
            set { allowChangeLength = value; }
        }

        public int MinLength
        {
            get { return minLength; }
            set { minLength = value; }
        }

        public int MaxLength
        {
            get { return maxLength; }
            set { maxLength = value; }
        }
    }
}
