/*
 * Builds one typed row of town data from the raw text of sheet cells and turns it back into text.
 * The constructor parses two integer cells and three list cells, logging bad numbers through
 * Debug.LogError instead of throwing. The indexer, GetStringDataByIndex, GetStringData and
 * ToString rebuild cell text by joining the lists with the separators used to split them, in the
 * fixed column order uid, spriteID, name, des, priceList.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Google2u {
    [System.Serializable]
    public class TownDataRow : IGoogle2uRow {
        /// <summary>
        /// Stays 0 when its cell fails to parse, because the constructor only logs the error.
        /// </summary>
        public int _uid;
        public int _spriteID;
        public List<string> _name;
        public List<string> _des;
        public List<int> _priceList;


    public TownDataRow (string __ID, string __uid, string __spriteID, string __name, string __des, string __priceList) {

        
        
        _name = new List<string>();
        _des = new List<string>();
        _priceList = new List<int>();
        int conversionResult_uid;
        if (Int32.TryParse (__uid, NumberStyles.Any, CultureInfo.InvariantCulture, out conversionResult_uid))
        {
            _uid = conversionResult_uid;
        }
        else
        {
            Debug.LogError("Failed To Convert _uid string: " + __uid + " to int");
        }
        int conversionResult_spriteID;
        if (Int32.TryParse (__spriteID, NumberStyles.Any, CultureInfo.InvariantCulture, out conversionResult_spriteID))
        {
            _spriteID = conversionResult_spriteID;
        }
        else
        {
            Debug.LogError("Failed To Convert _spriteID string: " + __spriteID + " to int");
        }
        // Empty pieces are dropped before trimming, so "a||b" gives two entries, while "a| |b"
        // keeps a blank middle entry: the space survives the split and is trimmed only afterwards.
        var nameSplit = __name.Split ("|".ToCharArray (), StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < nameSplit.Length; i++)
        {
            _name.Add (nameSplit[i].Trim ());
        }
        var desSplit = __des.Split ("|".ToCharArray (), StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < desSplit.Length; i++)
        {
            _des.Add (desSplit[i].Trim ());
        }
        int conversionResult_priceList;
        // Commas split the cell before NumberStyles.Any parsing, so a value written "1,000"
        // becomes two prices, 1 and 0.
        var priceListSplit = __priceList.Split (",".ToCharArray (), StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < priceListSplit.Length; i++)
        {
            if (Int32.TryParse (priceListSplit[i], NumberStyles.Any, CultureInfo.InvariantCulture, out conversionResult_priceList))
            {
                _priceList.Add (conversionResult_priceList);
            }
            else
            {
                // The 0 placeholder keeps each price at its piece's position, so "5,x,7" gives 5,
                // 0, 7.
                _priceList.Add (0);
                Debug.LogError("Failed To Convert _priceList string: " + priceListSplit[i] + " to int");
            }
        }

    }

    /// <summary>
    /// Matches the five cases 0 to 4 in GetStringDataByIndex.
    /// </summary>
    public int Length { get{ return 5;} }

    public string this[int i] {
        get {
            return GetStringDataByIndex (i);
        }
    }

        public string GetStringDataByIndex (int index) {
            string retVal = string.Empty;
            // An index outside 0 to 4 falls through and returns the empty string rather than
            // throwing.
            switch (index) {
                case 0:
                    retVal = _uid.ToString ();
                    break;
                case 1:
                    retVal = _spriteID.ToString ();
                    break;
                case 2:
                    retVal = string.Join ("|", _name);
                    break;
                case 3:
                    retVal = string.Join ("|", _des);
                    break;
                case 4:
                    // Joined text may differ from the source cell, since dropped empty pieces,
                    // trimmed spaces and 0 placeholders are not restored.
                    retVal = string.Join (",", _priceList);
                    break;
            }
            return retVal;
        }

        public string GetStringData (string colID) {
            string retVal = string.Empty;
            // Column ids are matched exactly and case-sensitively, and an unknown id returns the
            // empty string.
            switch (colID) {
                case "uid":
                    retVal = _uid.ToString ();
                    break;
                case "spriteID":
                    retVal = _spriteID.ToString ();
                    break;
                case "name":
                    retVal = string.Join ("|", _name);
                    break;
                case "des":
                    retVal = string.Join ("|", _des);
                    break;
                case "priceList":
                    retVal = string.Join (",", _priceList);
                    break;
            }
        return retVal;
        }

        public override string ToString() {
            string retVal = string.Empty;
            retVal += "{uid : " + _uid.ToString() + "} ";
            retVal += "{spriteID : " + _spriteID.ToString() + "} ";
            retVal += "{name : " + string.Join("|", _name) + "} ";
            retVal += "{des : " + string.Join("|", _des) + "} ";
            retVal += "{priceList : " + string.Join(",", _priceList) + "} ";
            return retVal.ToString();
        }
    }
}
