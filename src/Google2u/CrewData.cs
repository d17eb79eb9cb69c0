/*
 * Holds a fixed table of sixteen crew rows built from string cells and serves them by row name or
 * by enum. CrewDataRow parses the cells into ints and a job list, logging bad numbers instead of
 * throwing. It can also turn each column back into a string, either by index or by column name.
 * CrewData is a lazily created singleton whose constructor adds the rows in rowIds order, so each
 * enum value doubles as an index into Rows.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;


namespace Google2u
{
	[Serializable]
	public class CrewDataRow : IGoogle2uRow
	{
		public int _uid;
		public int _spriteID;
		public List<string> _job;
		public int _stock;
		public int _speed;
		public int _defence;
		public int _repair;
		public int _autoWagon;
		public int _skl;
		
		/// <summary>
		/// The cells arrive in column order. Each numeric cell is parsed with NumberStyles.Any
		/// under the invariant culture, so " 12 " or "1,000" parse the same on any device locale. A
		/// cell that fails to parse is logged, its field stays 0, and construction carries on.
		/// </summary>
		public CrewDataRow(string __ID, string __uid, string __spriteID, string __job, string __stock, string __speed, string __defence, string __repair, string __autoWagon, string __skl)

		{
			// Created first so the list is never null, even when the job cell yields no entries.
			this._job = new List<string>();
	
			int _uidTemp;
			if (Int32.TryParse(__uid, NumberStyles.Any, CultureInfo.InvariantCulture, out _uidTemp))
				this._uid = _uidTemp;
			else
				Debug.LogError("Failed To Convert _uid string: " + __uid + " to int");
	
			int _spriteIDTemp;
			if (Int32.TryParse(__spriteID, NumberStyles.Any, CultureInfo.InvariantCulture, out _spriteIDTemp))
				this._spriteID = _spriteIDTemp;
			else
				Debug.LogError("Failed To Convert _spriteID string: " + __spriteID + " to int");
	

		    // Empty pieces are dropped before trimming. So "a | b" gives "a" and "b", but a piece
		    // made only of spaces survives the split and is added as an empty string.
		    string[] stringListjob = __job.Split("|".ToCharArray(),StringSplitOptions.RemoveEmptyEntries);

		    for (int i = 0; i<stringListjob.Length; ++i)
		    {
				string trimedjob = stringListjob[i].Trim();
                this._job.Add(trimedjob);
		    }

	

			int _stockTemp;
			if (Int32.TryParse(__stock, NumberStyles.Any, CultureInfo.InvariantCulture, out _stockTemp))
				this._stock = _stockTemp;
			else
				Debug.LogError("Failed To Convert _stock string: " + __stock + " to int");
	
			int _speedTemp;
			if (Int32.TryParse(__speed, NumberStyles.Any, CultureInfo.InvariantCulture, out _speedTemp))
				this._speed = _speedTemp;
			else
				Debug.LogError("Failed To Convert _speed string: " + __speed + " to int");
	
			int _defenceTemp;
			if (Int32.TryParse(__defence, NumberStyles.Any, CultureInfo.InvariantCulture, out _defenceTemp))
				this._defence = _defenceTemp;
			else
				Debug.LogError("Failed To Convert _defence string: " + __defence + " to int");
	
			int _repairTemp;
			if (Int32.TryParse(__repair, NumberStyles.Any, CultureInfo.InvariantCulture, out _repairTemp))
				this._repair = _repairTemp;
			else
				Debug.LogError("Failed To Convert _repair string: " + __repair + " to int");
	
			int _autoWagonTemp;
			if (Int32.TryParse(__autoWagon, NumberStyles.Any, CultureInfo.InvariantCulture, out _autoWagonTemp))
				this._autoWagon = _autoWagonTemp;
			else
				Debug.LogError("Failed To Convert _autoWagon string: " + __autoWagon + " to int");
	
			int _sklTemp;
			if (Int32.TryParse(__skl, NumberStyles.Any, CultureInfo.InvariantCulture, out _sklTemp))
				this._skl = _sklTemp;
			else
				Debug.LogError("Failed To Convert _skl string: " + __skl + " to int");
	
			
		}

		/// <summary>
		/// Nine columns, matching cases 0 to 8 of GetStringDataByIndex.
		/// </summary>
		public int Length { get { return 9; } }
		public string this[int i] { get { return GetStringDataByIndex(i); } }
		/// <summary>
		/// The index order is uid, spriteID, job, stock, speed, defence, repair, autoWagon, skl.
		/// Any other index falls through the switch and returns an empty string.
		/// </summary>
		public string GetStringDataByIndex(int index)
		{
			string value = String.Empty;
			switch (index)
			{
				case 0:
					value = _uid.ToString();
					break;
				case 1:
					value = _spriteID.ToString();
					break;
				case 2:
					// Rejoins the trimmed job entries with '|', so any spaces around pieces in the
					// source cell are not reproduced.
					value = string.Join("|", this._job);
					break;
				case 3:
					value = _stock.ToString();
					break;
				case 4:
					value = _speed.ToString();
					break;
				case 5:
					value = _defence.ToString();
					break;
				case 6:
					value = _repair.ToString();
					break;
				case 7:
					value = _autoWagon.ToString();
					break;
				case 8:
					value = _skl.ToString();
					break;
			}
			return value;
		}

		/// <summary>
		/// Column names are matched exactly and case-sensitively. An unknown name returns an empty
		/// string.
		/// </summary>
		public string GetStringData(string colID)
		{
			string value = String.Empty;
			switch(colID)
			{
				case "uid":
					value = _uid.ToString();
					break;
				case "spriteID":
					value = _spriteID.ToString();
					break;
				case "job":
					value = string.Join("|", this._job);
					break;
				case "stock":
					value = _stock.ToString();
					break;
				case "speed":
					value = _speed.ToString();
					break;
				case "defence":
					value = _defence.ToString();
					break;
				case "repair":
					value = _repair.ToString();
					break;
				case "autoWagon":
					value = _autoWagon.ToString();
					break;
				case "skl":
					value = _skl.ToString();
					break;
			}
			return value;
		}
		/// <summary>
		/// Produces a debug line such as "{uid : 0} {spriteID : 104} {job : 給仕|Waiter} ...", with a
		/// trailing space after the last field.
		/// </summary>
		public override string ToString ()
		{
			string output = string.Empty;
			output+= "{uid : " + _uid.ToString() + "} ";
			output+= "{spriteID : " + _spriteID.ToString() + "} ";
			output+= "{job : " + string.Join("|", this._job)+ "} ";
			output+= "{stock : " + _stock.ToString() + "} ";
			output+= "{speed : " + _speed.ToString() + "} ";
			output+= "{defence : " + _defence.ToString() + "} ";
			output+= "{repair : " + _repair.ToString() + "} ";
			output+= "{autoWagon : " + _autoWagon.ToString() + "} ";
			output+= "{skl : " + _skl.ToString() + "} ";
			return output;
		}
	}

	// This provides access to the data via the instance of this object, removes the need for singleton access
	// and also provides access to the data via Property
	public sealed class CrewData : IGoogle2uDB
	{

		/// <summary>
		/// Private so only the nested holder can build the table. Rows is set by its field
		/// initializer before this body runs. The Add order must stay aligned with rowIds and
		/// rowNames, because the lookups index Rows by enum value.
		/// </summary>
		private CrewData()
		{
			this.Rows.Add(new CrewDataRow("crew0","0","104","給仕|Waiter","5","0","0","0","0","0"));
			this.Rows.Add(new CrewDataRow("crew1","1","107","警備員|Guard","0","0","1","0","0","0"));
			this.Rows.Add(new CrewDataRow("crew2","2","110","運転手|Driver","0","0","0","1","0","0"));
			this.Rows.Add(new CrewDataRow("crew3","3","113","薬剤師|Pharmacist","5","0","0","1","0","1"));
			this.Rows.Add(new CrewDataRow("crew4","4","116","魔術師|Shaman","5","0","1","0","0","4"));
			this.Rows.Add(new CrewDataRow("crew5","5","105","郵便屋|Postman","10","0","0","0","0","0"));
			this.Rows.Add(new CrewDataRow("crew6","6","108","用心棒|Bouncer","0","0","2","0","0","0"));
			this.Rows.Add(new CrewDataRow("crew7","7","111","修理工|Repairman","0","0","0","2","0","0"));
			this.Rows.Add(new CrewDataRow("crew8","8","118","服屋|Tailor","5","0","2","0","0","6"));
			this.Rows.Add(new CrewDataRow("crew9","9","117","宝石商|Jeweler","5","0","0","2","0","5"));
			this.Rows.Add(new CrewDataRow("crew10","10","114","武器商人|Weapon Dealer","5","0","2","1","0","2"));
			this.Rows.Add(new CrewDataRow("crew11","11","115","防具屋|Armor Dealer","5","0","1","2","0","3"));
			this.Rows.Add(new CrewDataRow("crew12","12","106","行商人|Peddler","15","0","1","0","0","0"));
			this.Rows.Add(new CrewDataRow("crew13","13","109","軍人|Soldier","10","0","3","0","0","0"));
			this.Rows.Add(new CrewDataRow("crew14","14","112","整備士|Mechanic","10","0","0","3","0","0"));
			this.Rows.Add(new CrewDataRow("crew15","15","119","フィクサー|Fixer","10","0","2","2","0","7"));
		}


		/// <summary>
		/// The holder's static constructor builds the single CrewData the first time Instance is
		/// read. The runtime runs it once, so concurrent first reads still share one instance.
		/// </summary>
		private sealed class NestedCrewData
		{
			internal static readonly CrewData instance;
			static NestedCrewData()
			{
				instance = new CrewData();
			}
		}
		public static CrewData Instance
		{
			get
			{
				return NestedCrewData.instance;
			}
		}

		// RowIDs
		public enum rowIds {
			/// <summary>
			/// Enum values 0 to 15 are the positions of the matching rows in Rows.
			/// </summary>
			crew0,
			crew1,
			crew2,
			crew3,
			crew4,
			crew5,
			crew6,
			crew7,
			crew8,
			crew9,
			crew10,
			crew11,
			crew12,
			crew13,
			crew14,
			crew15};
		//Rows that hold data.
		public string[] rowNames = new string[]{"crew0","crew1","crew2","crew3","crew4","crew5","crew6","crew7","crew8","crew9","crew10","crew11","crew12","crew13","crew14","crew15",
};
		/// <summary>
		/// Filled once by the constructor. The lookups treat position i as row crew i, so inserting
		/// or removing rows shifts what every enum value returns.
		/// </summary>
		public List<CrewDataRow> Rows = new List<CrewDataRow>();

		// This function returns an object of type IGoogle2uRow - get the row by string value
		public IGoogle2uRow GetGenRow(string in_RowString)
		{
			IGoogle2uRow tempRow = null;
			try
			{
				// Enum.Parse turns a case-sensitive name such as "crew3" into 3, which then
				// indexes Rows. An unknown name throws ArgumentException, which is logged before
				// the method returns null. A numeric string like "20" parses to a value outside
				// the enum, and the resulting out-of-range error derives from ArgumentException,
				// so it is caught the same way.
				tempRow = Rows[(int)Enum.Parse(typeof (rowIds), in_RowString)];
			}
			catch (ArgumentException)
			{
				Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
			}
			return tempRow;

		}

		// This function returns an object of type IGoogle2uRow - get the row by row enum (rowIds)
		public IGoogle2uRow GetGenRow(rowIds in_RowID)
		{
			IGoogle2uRow tempRow = null;
			try
			{
				// Casts the enum straight to a list index, so rowIds.crew3 reads Rows[3].
				tempRow = Rows[(int)in_RowID];
			}
			catch (KeyNotFoundException ex)
			{
				Debug.LogError(in_RowID + " not found: " + ex.Message);
			}
			return tempRow;
		}

		// This function returns an object of the class with the appropriate type - get the row by sorting enum (rowIds)
		public CrewDataRow GetRow(rowIds in_RowID)
		{
			CrewDataRow tempRow = null;
			try
			{
				// Same lookup as the enum overload of GetGenRow, but typed as CrewDataRow so
				// callers reach the fields without a cast.
				tempRow = Rows[(int)in_RowID];
			}
			catch (KeyNotFoundException ex)
			{
				Debug.LogError(in_RowID + " not found: " + ex.Message);
			}
			return tempRow;
		}

		// This function returns an object of the class with the appropriate type - get the row by string value
		public CrewDataRow GetRow(string in_RowString)
		{
			CrewDataRow tempRow = null;
			try
			{
				// Same name parsing and catch as the string overload of GetGenRow: it logs and
				// returns null when the name is not in rowIds.
				tempRow = Rows[(int)Enum.Parse(typeof (rowIds), in_RowString)];
			}
			catch (ArgumentException)
			{
				Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
			}
			return tempRow;
		}
	}
}
