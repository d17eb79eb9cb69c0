/*
 * Holds one row of language data: an integer uid and a list of names, both parsed from strings in
 * the constructor and returned as strings by column index or column id. The name column is split
 * on '|' when stored and joined with '|' when read, so empty segments and surrounding whitespace
 * do not survive a round trip.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Globalization;

namespace Google2u
{
    [System.Serializable]
    public class LangDataRow : IGoogle2uRow
    {
        public Int32 _uid = default(Int32);

        public List<string> _name = default(List<string>);

        

        public  LangDataRow(string __ID, string __uid, string __name)
        {
            _name = new List<string>();

              Int32 __result = default(Int32);
           // Parsing uses the invariant culture. If it fails, _uid keeps its default of 0 and the
           // error is logged instead of thrown.
           if (Int32.TryParse(__uid, NumberStyles.Integer, CultureInfo.InvariantCulture, out __result))
           {
               _uid = __result;
           }
           else
           {
               Debug.LogError("Failed To Convert _uid string: " + __uid + " to int");
           }

           // Example: " a || b " splits to " a " and " b " because the empty middle segment is
           // removed, then trims to "a" and "b". A whitespace-only segment is kept and becomes an
           // empty string.
           string[] __nameValues = __name.Split("|".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
            for (int __i = 0; __i < __nameValues.Length; __i++)
            {
                _name.Add(__nameValues[__i].Trim());
            }
        }

        /// IGoogle2uRow implementations
        public int Length
        {
            // This count must match the cases in GetStringDataByIndex, which handles indexes 0 and
            // 1.
            get { return 2; }
        }
        
        public string this[int i]
        {
            get { return GetStringDataByIndex(i); }
        }
        
        public string GetStringDataByIndex(int index)
        {
            string ret = string.Empty;
            
            // Any index outside 0 and 1 returns an empty string.
            switch(index)
            {
                case 0:
                    ret = _uid.ToString();
                    break;
                case 1:
                    ret = string.Join("|", _name);
                    break;
            }
            
            return ret;
        }
         
        public string GetStringData(string colID)
        {
            string ret = string.Empty;
            
            // Column ids are matched case-sensitively, and an unknown id returns an empty string.
            switch(colID)
            {
                case "uid":
                    ret = _uid.ToString();
                    break;
                case "name":
                    ret = string.Join("|", _name);
                    break;
            }
            
            return ret;
        }
        
        public override string ToString()
        {
            string ret = string.Empty;
            ret += "{uid : " + _uid.ToString() + "} ";
            ret += "{name : " + string.Join("|", _name) + "} ";
            return ret;
        }
    }
}
