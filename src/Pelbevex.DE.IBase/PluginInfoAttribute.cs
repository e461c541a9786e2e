using System;

namespace Pelbevex.DE.IBase
{
    public class PluginInfoAttribute : Attribute
    {
        private string _Name = "";
        private string _Version = "";
        private string _Copyright = string.Empty;
        private string _Author = "";
        private string _Webpage = "";
        private string _Description = string.Empty;
        private object _Tag;
        private int _Index;

        /// <summary>
        /// Leaves all six text values empty, Tag null and Index 0.
        /// </summary>
        public PluginInfoAttribute()
        {
        }

        public PluginInfoAttribute(string name, string version, string copyright, string author, string webpage, string description)
        {
            _Name = name;
            _Version = version;
            _Copyright = copyright;
            _Author = author;
            _Webpage = webpage;
            _Description = description;
        }

        public string Name
        {
            get
            {
                return _Name;
            }
        }

        public string Version
        {
            get
            {
                return _Version;
            }
        }

        public string Copyright
        {
            get
            {
                return _Copyright;
            }
        }

        public string Author
        {
            get
            {
                return _Author;
            }
        }

        public string Webpage
        {
            get
            {
                return _Webpage;
            }
        }


        public string Description
        {
            get
            {
                return _Description;
            }
        }

        /// <summary>
        /// Typed as object, so at run time it can hold anything; as a named attribute argument it
        /// accepts only valid attribute-argument values such as constants.
        /// </summary>
        public object Tag
        {
            get
            {
                return _Tag;
            }
            set
            {
                _Tag = value;
            }
        }

        public int Index
        {
            get
            {
                return _Index;
            }
            set
            {
                _Index = value;
            }
        }
    }

}
