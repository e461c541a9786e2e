/*
 * Base for a named set of ParmDatatype entries. A subclass supplies the entries through
 * InitDataType, which the constructor calls once, and the indexer finds one by trimmed,
 * case-insensitive name, returning null when it is absent.
 */
using System;
using System.Collections.Generic;

namespace Pelbevex.DE.IBase
{
    public abstract class DataTypeCollection
    {
        protected List<ParmDatatype> list;

        protected abstract List<ParmDatatype> InitDataType();


        public DataTypeCollection()
        {
            // Runs before the derived constructor body, so an override cannot rely on fields that
            // body assigns.
            list = InitDataType();
        }

        public List<ParmDatatype> List
        {
            get { return list; }
        }

        public ParmDatatype this[string name]
        {
            get
            {
                foreach (ParmDatatype item in list)
                {
                    if (item.Name.Trim().ToLower() == name.Trim().ToLower())
                    {
                        return item;
                    }
                }
                return null;
            }
        }
    }
}
