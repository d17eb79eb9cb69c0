/*
 * Holds a fixed table of 16 rows and answers lookups into it. Each row has a uid, a sprite number,
 * a two-language name and five integer stats. StickDataRow parses one row's raw strings into typed
 * fields when it is constructed, and gives them back as text by column position or by column name.
 * StickData is one shared instance, built on the first read of Instance, and it fills Rows in the
 * same order as its rowIds enum and rowNames array. Lookups by name or by enum value become an
 * integer position in Rows, so the three must stay in the same order.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;


namespace Google2u
{
	[System.Serializable]
	public class StickDataRow : IGoogle2uRow  
	{
	    
	
	// Members	
		public int _uid;
		public int _spriteID;
		/// <summary>
		/// Split from the name column at '|'. In these rows the Japanese name comes first, so
		/// "クラウディ|Cloudy" gives ["クラウディ", "Cloudy"].
		/// </summary>
		public List<string> _name;
		/// <summary>
		/// _stock through _autoWagon each come from one column parsed as an int; a column that
		/// fails to parse leaves its field at 0.
		/// </summary>
		public int _stock;
		public int _speed;
		public int _defence;
		public int _repair;
		public int _autoWagon;

	// Constructor	

		public StickDataRow ( string __ID , string __uid , string __spriteID , string __name , string __stock , string __speed , string __defence , string __repair , string __autoWagon )
		{
		
			_name = new List< string >() ;
			int i_uid;
			// TryParse with NumberStyles.Any and the invariant culture accepts surrounding spaces,
			// a sign, ',' group separators and a zero fraction. So " 20 " and "1,000" parse, but
			// "2.5" does not. A failure logs an error and leaves the field at 0, and the other
			// columns are still read.
			if ( int.TryParse(__uid, NumberStyles.Any,CultureInfo.InvariantCulture, out i_uid) ) 
			{
				_uid = i_uid;
			} else 
			{ 
				Debug.LogError("Failed To Convert _uid string: " + __uid + " to int");
				}
			
			int i_spriteID;
			if ( int.TryParse(__spriteID, NumberStyles.Any,CultureInfo.InvariantCulture, out i_spriteID) ) 
			{
				_spriteID = i_spriteID;
			} else 
			{ 
				Debug.LogError("Failed To Convert _spriteID string: " + __spriteID + " to int");
				}
			
			// Empty pieces are removed before Trim runs, so "a||b" yields two names. A piece made
			// only of spaces survives as "". A null __name throws here and stops the row.
			string[] s_name = __name.Split("|".ToCharArray ( ), StringSplitOptions.RemoveEmptyEntries );
			for ( int i = 0; i < s_name.Length; i ++ )
			{
				_name.Add ( s_name[i].Trim ( ) );
			}
			  
			// Each stat below follows the same parse-or-log pattern on its own, so one bad column
			// does not stop the later ones.
			int i_stock;
			if ( int.TryParse(__stock, NumberStyles.Any,CultureInfo.InvariantCulture, out i_stock) ) 
			{
				_stock = i_stock;
			} else 
			{ 
				Debug.LogError("Failed To Convert _stock string: " + __stock + " to int");
				}
				
			int i_speed;
			if ( int.TryParse(__speed, NumberStyles.Any,CultureInfo.InvariantCulture, out i_speed) ) 
			{
				_speed = i_speed;
			} else 
			{ 
				Debug.LogError("Failed To Convert _speed string: " + __speed + " to int");
				}
				
			int i_defence;
			if ( int.TryParse(__defence, NumberStyles.Any,CultureInfo.InvariantCulture, out i_defence) ) 
			{
				_defence = i_defence;
			} else 
			{ 
				Debug.LogError("Failed To Convert _defence string: " + __defence + " to int");
				}
				
			int i_repair;
			if ( int.TryParse(__repair, NumberStyles.Any,CultureInfo.InvariantCulture, out i_repair) ) 
			{
				_repair = i_repair;
			} else 
			{ 
				Debug.LogError("Failed To Convert _repair string: " + __repair + " to int");
				}
				
			int i_autoWagon;
			if ( int.TryParse(__autoWagon, NumberStyles.Any,CultureInfo.InvariantCulture, out i_autoWagon) ) 
			{
				_autoWagon = i_autoWagon;
			} else 
			{ 
				Debug.LogError("Failed To Convert _autoWagon string: " + __autoWagon + " to int");
				}
				
	}

	// Accessors

		public int Length 
		{
			get 
			{
				// Eight columns, matching cases 0 to 7 of GetStringDataByIndex and the eight names
				// GetStringData accepts.
				return 8;
			}
		}
		
		

		// indexer declaration
		public string this[int i] 
		{
			get 
			{
				return GetStringDataByIndex(i);
			}
		}
	
		/// <summary>
		/// Column order is uid, spriteID, name, stock, speed, defence, repair, autoWagon, so index
		/// 3 on the first row gives "10". Any index outside 0 to 7 returns an empty string without
		/// error.
		/// </summary>
		public string GetStringDataByIndex ( int index )
		{
			string s_return = string.Empty;
			switch ( index )
		 	{ 
				case 0:
						s_return = _uid.ToString ( );
					break;
		
				case 1:
						s_return = _spriteID.ToString ( );
					break;
		
				case 2:
						// Joins the name list with '|' again, so the Cloudy row returns
						// "クラウディ|Cloudy". Spaces trimmed away at construction are not restored.
						s_return = string.Join ( "|", _name );
					break;
		
				case 3:
						s_return = _stock.ToString ( );
					break;
		
				case 4:
						s_return = _speed.ToString ( );
					break;
		
				case 5:
						s_return = _defence.ToString ( );
					break;
		
				case 6:
						s_return = _repair.ToString ( );
					break;
		
				case 7:
						s_return = _autoWagon.ToString ( );
					break;
		
                default:
                    break;
		    }
		    return s_return;
		}
		/// <summary>
		/// Column names must match exactly and are case-sensitive; "Speed" or null matches no case
		/// and returns an empty string.
		/// </summary>
		public string GetStringData ( string colID )
		{
			string s_return = string.Empty;
			switch ( colID )
			{
				case "uid":
						s_return = _uid.ToString ( );
					break;
		
				case "spriteID":
						s_return = _spriteID.ToString ( );
					break;
		
				case "name":
						s_return = string.Join ( "|", _name );
					break;
		
				case "stock":
						s_return = _stock.ToString ( );
					break;
		
				case "speed":
						s_return = _speed.ToString ( );
					break;
		
				case "defence":
						s_return = _defence.ToString ( );
					break;
		
				case "repair":
						s_return = _repair.ToString ( );
					break;
		
				case "autoWagon":
						s_return = _autoWagon.ToString ( );
					break;
		
                default:
                    break;
		    }
		    return s_return;
		}
		
		/// <summary>
		/// The first row gives "{uid : 0} {spriteID : 88} {name : クラウディ|Cloudy} {stock : 10} {speed
		/// : 20} {defence : 0} {repair : 0} {autoWagon : 4} ", with a trailing space.
		/// </summary>
		public override string ToString ( )
		{
			string s_return = string.Empty;
			s_return = s_return + "{uid : " + _uid.ToString ( ) + "} ";
			s_return = s_return + "{spriteID : " + _spriteID.ToString ( ) + "} ";
			s_return = s_return + "{name : " + string.Join ( "|", _name ) + "} ";
			s_return = s_return + "{stock : " + _stock.ToString ( ) + "} ";
			s_return = s_return + "{speed : " + _speed.ToString ( ) + "} ";
			s_return = s_return + "{defence : " + _defence.ToString ( ) + "} ";
			s_return = s_return + "{repair : " + _repair.ToString ( ) + "} ";
			s_return = s_return + "{autoWagon : " + _autoWagon.ToString ( ) + "} ";
			return s_return;
		}
	}

	public sealed class StickData : IGoogle2uDB
	{
		/// <summary>
		/// Value n is the position of its row in Rows, so stick15 reaches Rows[15], the last row.
		/// </summary>
		public enum rowIds
		{
			stick0,
			stick1,
			stick2,
			stick3,
			stick4,
			stick5,
			stick6,
			stick7,
			stick8,
			stick9,
			stick10,
			stick11,
			stick12,
			stick13,
			stick14,
			stick15
		}
		
		public string [] rowNames  = { 
			"stick0",
			"stick1",
			"stick2",
			"stick3",
			"stick4",
			"stick5",
			"stick6",
			"stick7",
			"stick8",
			"stick9",
			"stick10",
			"stick11",
			"stick12",
			"stick13",
			"stick14",
			"stick15"
			};


		public List<StickDataRow> Rows = new List<StickDataRow>( ) ;

		/// <summary>
		/// The constructor is private, so Instance holds the only table, and the row order here is
		/// the order rowIds relies on. Even uids pass stock 10 and speed 20, odd ones pass 20 and
		/// 10. Every row passes 0, 0 and 4 for the last three columns.
		/// </summary>
		private StickData()
		{ 
			Rows.Add( new StickDataRow ("stick0","0","88","クラウディ|Cloudy","10","20","0","0","4"));
			Rows.Add( new StickDataRow ("stick1","1","89","アングリー|Angry","20","10","0","0","4"));
			Rows.Add( new StickDataRow ("stick2","2","90","ファイヤー|Fire","10","20","0","0","4"));
			Rows.Add( new StickDataRow ("stick3","3","91","リーフ|Leaf","20","10","0","0","4"));
			Rows.Add( new StickDataRow ("stick4","4","92","ルート66w|Route66w","10","20","0","0","4"));
			Rows.Add( new StickDataRow ("stick5","5","93","ルート66r|Route66r","20","10","0","0","4"));
			Rows.Add( new StickDataRow ("stick6","6","94","赤りんご|Red Apple","10","20","0","0","4"));
			Rows.Add( new StickDataRow ("stick7","7","95","青りんご|Green Apple","20","10","0","0","4"));
			Rows.Add( new StickDataRow ("stick8","8","96","黄ストライプ|Yellow Stripe","10","20","0","0","4"));
			Rows.Add( new StickDataRow ("stick9","9","97","緑ストライプ|Green Stripe","20","10","0","0","4"));
			Rows.Add( new StickDataRow ("stick10","10","98","初心者マーク|Novice","10","20","0","0","4"));
			Rows.Add( new StickDataRow ("stick11","11","99","金タイヤ|Golden Tire","20","10","0","0","4"));
			Rows.Add( new StickDataRow ("stick12","12","100","ステッチ|Stitch","10","20","0","0","4"));
			Rows.Add( new StickDataRow ("stick13","13","101","チケット|Ticket","20","10","0","0","4"));
			Rows.Add( new StickDataRow ("stick14","14","102","ドクロ旗|Flag Skull","10","20","0","0","4"));
			Rows.Add( new StickDataRow ("stick15","15","103","悪魔旗|Flag Evil","20","10","0","0","4"));
				}
		 
		private class NestedStickData
		{
			// Explicit static constructor to tell C# compiler
			// not to mark type as beforefieldinit
			static NestedStickData()
			{
			}
	
			/// <summary>
			/// Built the first time NestedStickData is touched, which only Instance does; the
			/// runtime runs this initializer once.
			/// </summary>
			internal static readonly StickData instance = new StickData();			
		}
		
		
		public static StickData Instance { get { return NestedStickData.instance; } }
		
		/// <summary>
		/// Enum.Parse is case-sensitive and also takes numeric strings, so "stick2" and "2" both
		/// give Rows[2]. Unknown names, null and numbers past 15 raise ArgumentException or a
		/// subclass of it. That exception is logged and the result stays null.
		/// </summary>
		public IGoogle2uRow GetGenRow ( string in_RowString )
		{
			IGoogle2uRow R =null;
			try 
			{
				R =Rows[(int)Enum.Parse(typeof(rowIds),in_RowString)];
			} 
			catch (ArgumentException) 
			{
				Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
			}	
			return R;
		}
		/// <summary>
		/// Casts the enum value to its int position, for example stick7 returns Rows[7].
		/// </summary>
		public IGoogle2uRow GetGenRow ( rowIds in_RowID  )
		{
			IGoogle2uRow R =null;
			try 
			{
			R =Rows[(int)in_RowID];
		} 
		
		catch (KeyNotFoundException e) 
		{
			Debug.LogError(in_RowID + " not found: " + e.Message);
		}
			return R;
		}
		
		public StickDataRow GetRow ( rowIds in_RowID  )
		{
			StickDataRow R =null;
			try 
			{
			R =Rows[(int)in_RowID];
		} 
		
		catch (KeyNotFoundException e) 
		{
			Debug.LogError(in_RowID + " not found: " + e.Message);
		}
			return R;
		}
		
		
		
		
		/// <summary>
		/// Parses the same way as GetGenRow(string), but is typed as StickDataRow so the stat
		/// fields are reachable without a cast.
		/// </summary>
		public StickDataRow GetRow ( string in_RowString )
		{
			StickDataRow R =null;
			try 
			{
				R =Rows[(int)Enum.Parse(typeof(rowIds),in_RowString)];
			} 
			catch (ArgumentException) 
			{
				Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
			}	
			return R;
		}
			
			}
}
