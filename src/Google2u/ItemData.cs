/*
 * Holds a fixed table of 24 item rows in memory and answers lookups into it. ItemDataRow turns one
 * row's raw strings into typed fields when it is constructed, and gives them back as text by
 * column position or by column name. ItemData is one shared instance, built on the first read of
 * Instance. Its constructor fills Rows in the same order as its rowIds enum and rowNames array.
 * Lookups by name or by enum value become an integer position in Rows, so those three must stay in
 * the same order.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;


namespace Google2u
{
	[System.Serializable]
	public class ItemDataRow : IGoogle2uRow  
	{
	    
	
	// Members	
		public int _uid;
		public int _spriteID;
		/// <summary>
		/// Holds the name column split at '|'. In the rows here the Japanese text comes first and
		/// the English second, so "リンゴ|Apple" gives ["リンゴ", "Apple"].
		/// </summary>
		public List<string> _name;

	// Constructor	

		public ItemDataRow ( string __ID , string __uid , string __spriteID , string __name )
		{
		
			_name = new List< string >() ;
			int i_uid;
			// NumberStyles.Any with the invariant culture also accepts surrounding spaces, a sign,
			// ',' group separators and a zero fraction. So " 1,000 " gives 1000 and "3.0" gives 3,
			// while "3.5" fails. On failure the field keeps its default 0, an error is logged and
			// construction goes on.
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
			
			// Empty pieces are dropped before Trim runs, so "a||b" gives two entries. A piece of
			// only spaces survives: " | b" keeps a first entry that trims to "". A null __name
			// throws here.
			string[] s_name = __name.Split("|".ToCharArray ( ), StringSplitOptions.RemoveEmptyEntries );
			for ( int i = 0; i < s_name.Length; i ++ )
			{
				_name.Add ( s_name[i].Trim ( ) );
			}
			  
	}

	// Accessors

		public int Length 
		{
			get 
			{
				// Matches the three cases of GetStringDataByIndex, indexes 0 to 2.
				return 3;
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
		/// Maps a column position to its value as text. Any other index, negative or past 2, gives
		/// an empty string rather than an error. The name list is joined back with '|', so
		/// "リンゴ|Apple" comes back unchanged, but spaces removed by Trim are not restored.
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
						s_return = string.Join ( "|", _name );
					break;
		
                default:
                    break;
		    }
		    return s_return;
		}
		/// <summary>
		/// Returns the same values as GetStringDataByIndex but picks the column by name. The match
		/// is exact and case-sensitive, and an unknown or null name gives an empty string.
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
		
                default:
                    break;
		    }
		    return s_return;
		}
		
		/// <summary>
		/// For the first row this gives "{uid : 0} {spriteID : 64} {name : リンゴ|Apple} ", with a
		/// trailing space.
		/// </summary>
		public override string ToString ( )
		{
			string s_return = string.Empty;
			s_return = s_return + "{uid : " + _uid.ToString ( ) + "} ";
			s_return = s_return + "{spriteID : " + _spriteID.ToString ( ) + "} ";
			s_return = s_return + "{name : " + string.Join ( "|", _name ) + "} ";
			return s_return;
		}
	}

	public sealed class ItemData : IGoogle2uDB
	{
		public enum rowIds
		{
			item0,
			item1,
			item2,
			item3,
			item4,
			item5,
			item6,
			item7,
			item8,
			item9,
			item10,
			item11,
			item12,
			item13,
			item14,
			item15,
			item16,
			item17,
			item18,
			item19,
			item20,
			item21,
			item22,
			item23
		}
		
		/// <summary>
		/// Same names in the same order as rowIds, so rowNames[i] names Rows[i].
		/// </summary>
		public string [] rowNames  = { 
			"item0",
			"item1",
			"item2",
			"item3",
			"item4",
			"item5",
			"item6",
			"item7",
			"item8",
			"item9",
			"item10",
			"item11",
			"item12",
			"item13",
			"item14",
			"item15",
			"item16",
			"item17",
			"item18",
			"item19",
			"item20",
			"item21",
			"item22",
			"item23"
			};


		public List<ItemDataRow> Rows = new List<ItemDataRow>( ) ;

		/// <summary>
		/// The constructor is private, so the only instance is the one NestedItemData creates. The
		/// add order here fixes each row's position, which the lookups below take from rowIds.
		/// </summary>
		private ItemData()
		{ 
			Rows.Add( new ItemDataRow ("item0","0","64","リンゴ|Apple"));
			Rows.Add( new ItemDataRow ("item1","1","65","魚|Fish"));
			Rows.Add( new ItemDataRow ("item2","2","66","チーズ|Cheese"));
			Rows.Add( new ItemDataRow ("item3","3","67","ワイン|Wine"));
			Rows.Add( new ItemDataRow ("item4","4","68","青い宝石|Blue jewel"));
			Rows.Add( new ItemDataRow ("item5","5","69","本|Book"));
			Rows.Add( new ItemDataRow ("item6","6","70","草|Herb"));
			Rows.Add( new ItemDataRow ("item7","7","71","瓶薬|Medicina"));
			Rows.Add( new ItemDataRow ("item8","8","72","杖|Cane"));
			Rows.Add( new ItemDataRow ("item9","9","73","糸|Thread"));
			Rows.Add( new ItemDataRow ("item10","10","74","つぼ|Pot"));
			Rows.Add( new ItemDataRow ("item11","11","75","蒸留酒|Whisky"));
			Rows.Add( new ItemDataRow ("item12","12","76","カプセル|Capsule"));
			Rows.Add( new ItemDataRow ("item13","13","77","布|Fabric"));
			Rows.Add( new ItemDataRow ("item14","14","78","ナイフ|Knife"));
			Rows.Add( new ItemDataRow ("item15","15","79","肉|Meat"));
			Rows.Add( new ItemDataRow ("item16","16","80","黄色い宝石|Yellow jewel"));
			Rows.Add( new ItemDataRow ("item17","17","81","銀|Silver bar"));
			Rows.Add( new ItemDataRow ("item18","18","82","鏡|Mirror"));
			Rows.Add( new ItemDataRow ("item19","19","83","金|Gold bar"));
			Rows.Add( new ItemDataRow ("item20","20","84","兜|Helmet"));
			Rows.Add( new ItemDataRow ("item21","21","85","爆弾|grenade"));
			Rows.Add( new ItemDataRow ("item22","22","86","赤い宝石|Red jewel"));
			Rows.Add( new ItemDataRow ("item23","23","87","盾|Shield"));
				}
		 
		private class NestedItemData
		{
			// Explicit static constructor to tell C# compiler
			// not to mark type as beforefieldinit
			static NestedItemData()
			{
			}
	
			/// <summary>
			/// Built the first time NestedItemData is touched, which only Instance does; the
			/// runtime runs this initializer once.
			/// </summary>
			internal static readonly ItemData instance = new ItemData();			
		}
		
		
		public static ItemData Instance { get { return NestedItemData.instance; } }
		
		/// <summary>
		/// Enum.Parse is case-sensitive: "item3" gives 3 and Rows[3], while "Item3" throws. A
		/// numeric string also parses, so "3" reaches Rows[3] and "99" tries Rows[99]. The catch
		/// takes ArgumentException and its subclasses, so an out-of-range index and a null string
		/// are also logged and return null.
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
		/// The index is the enum's underlying value, for example item5 gives Rows[5].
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
		
		public ItemDataRow GetRow ( rowIds in_RowID  )
		{
			ItemDataRow R =null;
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
		/// Parses and logs the same way as GetGenRow(string), but returns the concrete row type.
		/// </summary>
		public ItemDataRow GetRow ( string in_RowString )
		{
			ItemDataRow R =null;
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
