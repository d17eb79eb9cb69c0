using UnityEngine;
using System.Collections.Generic;
using System; // Needed to parse string to enum.

// WagonDataRow is not a MonoBehaviour
// http://answers.unity3d.com/questions/421954/variable-not-showing-up-in-the-inspector.html
// http://wiki.unity3d.com/index.php/Google2uPro#Can_I_access_my_data_in_a_MonoBehaviour_script.3F

using System.Globalization;

namespace Google2u
 {
	// Wagon Data Table Row
	[System.Serializable]
	public class WagonDataRow : IGoogle2uRow
	{
		// Generic accessor to maintain compatibility with Google2u 3.x and below
		public int Length{get{return 8;}}
		/// <summary>
		/// Delegates to GetStringDataByIndex, so any index outside 0 to 7 gives an empty string
		/// instead of an exception.
		/// </summary>
		public string this [int i] {
			get {
					return GetStringDataByIndex(i);
				}} // CSV 列のインデックスへのアクセス
		
		
		// Strongly typed row accessors for code awareness of the data structure
		public int _uid;
		public int _spriteID;
		public List<string> _name;
		public int _spd;
		public int _crewCap;
		public int _stickCap;
		/// <summary>
		/// Parsed with the invariant culture, so "0.5" reads the same under any device locale. Only
		/// wgn3, wgn8, wgn11 and wgn14 set it above zero.
		/// </summary>
		public float _height;
		public int _hp;




		// Variable assignments and conversions
		public WagonDataRow(
			string __ID,
			string  __uid,
			string  __spriteID,
			string  __name,
			string  __spd,
			string  __crewCap,
			string  __stickCap,
			string  __height,
			string  __hp
		){ 
			// Init _name list object
			_name = new List<string>();

			// Tryparse ALL THE DATA!
			// INT data type first
			int parsedVal;
			// Every numeric field is parsed this way. On failure the error is logged, the field
			// keeps its default of 0 and construction continues, so a bad cell gives a zero rather
			// than an exception. NumberStyles.Any with the invariant culture also accepts "1,000"
			// as 1000 and " 20 " as 20.
			if (int.TryParse(__uid, NumberStyles.Any,CultureInfo.InvariantCulture, out parsedVal)) {
				_uid = parsedVal;
			} else {
				Debug.LogError("Failed To Convert _uid string: " + __uid + " to int");
			}

			// INT data type
			parsedVal = 0;
			if (int.TryParse(__spriteID, NumberStyles.Any,CultureInfo.InvariantCulture, out parsedVal)) {
				_spriteID = parsedVal;
			} else {
				Debug.LogError("Failed To Convert _spriteID string: " + __spriteID + " to int");
			}

			// Strings are split over language delimiters "|"
			String[] splitString_name = __name.Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
			// __name must not be null, because Split is called on it directly. "ボロワゴン|Used wagon"
			// gives Japanese at index 0 and English at index 1. Empty pieces are dropped before
			// trimming, so "|Used wagon" leaves English at index 0. A piece made only of spaces
			// survives as an empty string.
			for (int i = 0; i < splitString_name.Length; i++) 
			{
				_name.Add(splitString_name[i].Trim());
			}
			
			// INT data type
			parsedVal = 0;
			if (int.TryParse(__spd, NumberStyles.Any,CultureInfo.InvariantCulture, out parsedVal)) {
				_spd = parsedVal;
			} else {
				Debug.LogError("Failed To Convert _spd string: " + __spd + " to int");
			}

			// INT data type
			parsedVal = 0;
			if (int.TryParse(__crewCap, NumberStyles.Any,CultureInfo.InvariantCulture, out parsedVal)) {
				_crewCap = parsedVal;
			} else {
				Debug.LogError("Failed To Convert _crewCap string: " + __crewCap + " to int");
			}

			// INT data type
			parsedVal = 0;
			if (int.TryParse(__stickCap, NumberStyles.Any,CultureInfo.InvariantCulture, out parsedVal)) {
				_stickCap = parsedVal;
			} else {
				Debug.LogError("Failed To Convert _stickCap string: " + __stickCap + " to int");
			}

			// FLOAT data type
			float parsedFloat = 0.0f;
			if (float.TryParse(__height, NumberStyles.Any, CultureInfo.InvariantCulture, out parsedFloat)) {
				_height = parsedFloat;
			} else {
				Debug.LogError("Failed To Convert _height string: " + __height + " to float");
			}

			// INT data type
			parsedVal = 0;
			if (int.TryParse(__hp, NumberStyles.Any,CultureInfo.InvariantCulture, out parsedVal)) {
				_hp = parsedVal;
			} else {
				Debug.LogError("Failed To Convert _hp string: " + __hp + " to int");
			}

		} // Constructor
		
		

		// Restores the pre-Google2u v4.0 behavior of the row to not break previous code
		public string GetStringDataByIndex(int index)
		{
			string thenStringData = string.Empty;
			
			// Positions follow the constructor's columns after the row ID, which is not stored: 0
			// uid, 1 spriteID, 2 name, 3 spd, 4 crewCap, 5 stickCap, 6 height, 7 hp. Changing this
			// mapping changes what this[i] returns to existing callers.
			switch (index)
			{
			case (0):
				thenStringData = _uid.ToString();
				break;
						
			case (1):
				thenStringData = _spriteID.ToString();
				break;
						
			case (2):
				thenStringData = string.Join("|", _name);
				break;
						
			case (3):
				thenStringData = _spd.ToString();
				break;
						
			case (4):
				thenStringData = _crewCap.ToString();
				break;
						
			case (5):
				thenStringData = _stickCap.ToString();
				break;
						
			case (6):
				thenStringData = _height.ToString();
				break;
						
			case (7):
				thenStringData = _hp.ToString();
				break;
						}
			
			return thenStringData;
			}
		
		// By table header - Important because editing the G2U table col order can break data link integrity in code
		public string GetStringData(string colID)
		{
			string thenStringData = string.Empty;
			
			// Keys are the sheet's column headers and are matched case-sensitively. An unknown key
			// returns an empty string.
			switch (colID)
			{
			case "uid":
				thenStringData = _uid.ToString();
				break;
						
			case "spriteID":
				thenStringData = _spriteID.ToString();
				break;
						
			case "name":
				thenStringData = string.Join("|", _name);
				break;
						
			case "spd":
				thenStringData = _spd.ToString();
				break;
						
			case "crewCap":
				thenStringData = _crewCap.ToString();
				break;
						
			case "stickCap":
				thenStringData = _stickCap.ToString();
				break;
						
			case "height":
				thenStringData = _height.ToString();
				break;
						
			case "hp":
				thenStringData = _hp.ToString();
				break;
						}
			
			return thenStringData;
			}
		
		// Overriden ToString()
		public override string ToString()
		{ 
			string strRet = string.Empty;
			strRet = strRet + "{uid : " + _uid.ToString() + "} ";
			strRet = strRet + "{spriteID : " + _spriteID.ToString() + "} ";
			strRet = strRet + "{name : " + string.Join("|", _name) + "} ";
			strRet = strRet + "{spd : " + _spd.ToString() + "} ";
			strRet = strRet + "{crewCap : " + _crewCap.ToString() + "} ";
			strRet = strRet + "{stickCap : " + _stickCap.ToString() + "} ";
			strRet = strRet + "{height : " + _height.ToString() + "} ";
			strRet = strRet + "{hp : " + _hp.ToString() + "} ";
			return strRet;
		}
			
		} // WagonDataRow class
	
	
	
	// This is the program code based on Google Spreadsheet "Wagon Data".
	public sealed class WagonData : IGoogle2uDB
	{
		// List of Rows
		public List<WagonDataRow> Rows = new List<WagonDataRow>();
		
		// list of row names, for CMS support
		public string[] rowNames = new string[] { "wgn0","wgn1","wgn2","wgn3","wgn4","wgn5","wgn6","wgn7","wgn8","wgn9","wgn10","wgn11","wgn12","wgn13","wgn14","wgn15" };
		
		
		// ID Enum
		public enum rowIds :int 
		{
			/// <summary>
			/// Each value must equal the row's position in Rows, because the getters index the list
			/// with it. wgn0 is Rows[0] and wgn15 is Rows[15].
			/// </summary>
			wgn0 = 0,
			wgn1 = 1,
			wgn2 = 2,
			wgn3 = 3,
			wgn4 = 4,
			wgn5 = 5,
			wgn6 = 6,
			wgn7 = 7,
			wgn8 = 8,
			wgn9 = 9,
			wgn10 = 10,
			wgn11 = 11,
			wgn12 = 12,
			wgn13 = 13,
			wgn14 = 14,
			wgn15 = 15,
		};
		
		
		// Singleton Data Members
		class NestedWagonData
		{
			// Explicit static constructor to tell C# compiler
			// not to mark type as beforefieldinit
			static NestedWagonData()
			{
			}
			// Note our static instance.
			internal static readonly WagonData instance = new WagonData();
		}
		
		
		// WagonData Constructor
		WagonData()
		{	
			// Rows are added in rowIds order. Arguments are ID, uid, spriteID, name, spd, crewCap,
			// stickCap, height and hp. spriteID is uid + 48, giving 48 to 63. All values arrive as
			// strings and are parsed when the table is first built.
			Rows.Add(new WagonDataRow("wgn0","0","48","ボロワゴン|Used wagon","20","1","0","0","10"));
			Rows.Add(new WagonDataRow("wgn1","1","49","リヤカー|Hand wagon","25","1","1","0","13"));
			Rows.Add(new WagonDataRow("wgn2","2","50","自転車|Bicycle","30","1","1","0","15"));
			Rows.Add(new WagonDataRow("wgn3","3","51","気球|Balloon","30","2","1","40","30"));
			Rows.Add(new WagonDataRow("wgn4","4","52","トラック|Truck","35","2","1","0","35"));
			Rows.Add(new WagonDataRow("wgn5","5","53","いいワゴン|Good wagon","40","2","1","0","40"));
			Rows.Add(new WagonDataRow("wgn6","6","54","二人乗り自転車|Tandem","45","2","1","0","45"));
			Rows.Add(new WagonDataRow("wgn7","7","55","蒸気機関車|Steam locomotive","50","2","2","0","50"));
			Rows.Add(new WagonDataRow("wgn8","8","56","風船|Balloons","55","2","2","30","55"));
			Rows.Add(new WagonDataRow("wgn9","9","57","戦車|Tank","55","3","2","0","83"));
			Rows.Add(new WagonDataRow("wgn10","10","58","立ち乗り二輪|Two wheeled","60","3","2","0","90"));
			Rows.Add(new WagonDataRow("wgn11","11","59","空飛ぶ絨毯|Magic carpet","65","3","2","10","98"));
			Rows.Add(new WagonDataRow("wgn12","12","60","タイヤ|Tire","70","3","3","0","105"));
			Rows.Add(new WagonDataRow("wgn13","13","61","ロボ|Robot","70","4","3","0","140"));
			Rows.Add(new WagonDataRow("wgn14","14","62","UFO|UFO","75","4","3","50","150"));
			Rows.Add(new WagonDataRow("wgn15","15","63","高級ワゴン|Deluxe wagon","75","5","3","0","188"));
		}

		// Singleton Constructor
		public static WagonData Instance
		{
			get
			{
				// The first access builds all 16 rows, so any parse errors are logged at that
				// moment.
				return NestedWagonData.instance;
			}
		}

		
		// Generic Row Getter by row name as string
		public IGoogle2uRow GetGenRow(string in_RowString) {
			
			IGoogle2uRow targetRow = null;
				
			try{
				// Follows the same rules as TownData. Matching is case-sensitive, numeric strings
				// are accepted, and unknown or null names log an error and return null.
				targetRow = Rows[(int)Enum.Parse(typeof(rowIds),in_RowString)];
			}
			catch (System.ArgumentException) {
				Debug.LogError(in_RowString +" is not a member of the rowIds enumeration.");
			}
				
			return targetRow;	
		}
		
		
		// Generic Row Getter by rowID Enum
		public IGoogle2uRow GetGenRow(rowIds in_RowID) {
			
			IGoogle2uRow targetRow = null;
				
			try{
				targetRow = Rows[(int)in_RowID];
			}catch (KeyNotFoundException ex){
				Debug.LogError(in_RowID + " not found: " + ex.Message);
			}
				
			return targetRow;
		}
		
		
		// Strongly Typed Row Getter by rowID Enum
		public WagonDataRow GetRow(rowIds in_RowID) {	
			
			WagonDataRow targetRow = null;
				
			try{
				targetRow = Rows[(int)in_RowID];
			}catch (KeyNotFoundException ex){
				Debug.LogError(in_RowID + " not found: " + ex.Message);
			}
				
			return targetRow;
		}
		
		
		// Strongly Typed Row Getter by row ID as string. Use this one of the others are not available for some reason.
		public WagonDataRow GetRow(string in_RowString) {
			
			WagonDataRow targetRow = null;
				
			try{
				targetRow = Rows[(int)Enum.Parse(typeof(rowIds),in_RowString)];
			}
			catch (System.ArgumentException) {
				Debug.LogError(in_RowString +" is not a member of the rowIds enumeration.");
			}
				
			return targetRow;
			
		}
		
	} // WagonData class 
} // namespace Google2u
