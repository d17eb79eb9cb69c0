/*
 * Holds a fixed table of 24 town rows as a lazily created singleton, and lets callers look up a
 * row by enum ID or by its name string. The private constructor builds every row from string
 * literals in enum order, so a rowIds value cast to int is that row's index in Rows. The string
 * getters first parse the name into rowIds and then index the same way. All four getters log and
 * return null when the lookup throws an exception they catch, and Instance is the only way to get
 * the object.
 */
using UnityEngine;
using System.Collections.Generic;
using System; // Needed to parse string to enum.

namespace Google2u
 {
	// This is the program code based on Google Spreadsheet "Town Data".
	public sealed class TownData : IGoogle2uDB
	{
		// List of Rows
		public List<TownDataRow> Rows = new List<TownDataRow>();
		
		// list of row names, for CMS support
		public string[] rowNames = new string[] { "town0","town1","town2","town3","town4","town5","town6","town7","town8","town9","town10","town11","town12","town13","town14","town15","town16","town17","town18","town19","town20","town21","town22","town23" };
		
		
		// ID Enum
		public enum rowIds :int 
		{
			/// <summary>
			/// Each value must equal the position of its row in Rows and the position of the same
			/// name in rowNames. Adding or reordering a member without matching the constructor's
			/// Add order breaks every getter.
			/// </summary>
			town0 = 0,
			town1 = 1,
			town2 = 2,
			town3 = 3,
			town4 = 4,
			town5 = 5,
			town6 = 6,
			town7 = 7,
			town8 = 8,
			town9 = 9,
			town10 = 10,
			town11 = 11,
			town12 = 12,
			town13 = 13,
			town14 = 14,
			town15 = 15,
			town16 = 16,
			town17 = 17,
			town18 = 18,
			town19 = 19,
			town20 = 20,
			town21 = 21,
			town22 = 22,
			town23 = 23,
		};
		
		
		// Singleton Data Members
		class NestedTownData
		{
			// Explicit static constructor to tell C# compiler
			// not to mark type as beforefieldinit
			static NestedTownData()
			{
			}
			// Note our static instance.
			internal static readonly TownData instance = new TownData();
		}
		
		
		// TownData Constructor
		TownData()
		{	
			// Rows are added in rowIds order; the first argument repeats the enum name and the
			// second its numeric value. The name and description arguments each hold a Japanese
			// and an English text joined by "|", and the last argument is a list of 24
			// comma-separated numbers.
			Rows.Add(new TownDataRow("town0","0","24","アオモ県|Aomo","最大のリンゴの生産地。|The largest exporter of apples.","17,32,55,83,124,172,235,311,371,458,523,599,714,800,945,1095,1277,1412,1596,1757,1966,2079,1980,2476"));
			Rows.Add(new TownDataRow("town1","1","25","コナナ市|Konana","世界で二番目に大きい都市。|The second largest city in the world.","18,30,54,85,122,166,209,300,355,452,510,622,744,842,988,1139,1310,1431,1605,1746,1965,2055,2238,2525"));
			Rows.Add(new TownDataRow("town2","2","26","タラオ村|Tarao","山々に囲まれた村。|A village located on the side of mountains.","19,32,51,82,117,162,230,306,378,453,531,611,738,845,942,1167,1349,1469,1662,1806,2039,2153,2330,2629"));
			Rows.Add(new TownDataRow("town3","3","27","マロン村|Maron","ワインと温泉で有名な村。|It is famous for wines and hotsprings.","18,33,54,78,120,169,240,316,359,459,498,586,689,816,973,1145,1337,1466,1671,1830,2061,2195,2318,2627"));
			Rows.Add(new TownDataRow("town4","4","28","ベガーラの街|Vegala","眠らないエンターテイメントの都。|The entertaiment capital that never sleeps.","20,34,60,88,112,160,236,311,383,449,535,645,751,875,1037,1217,1406,1518,1727,1868,2120,2254,2465,2740"));
			Rows.Add(new TownDataRow("town5","5","29","ポンズ県|Ponz","超高層ビルが立ち並ぶ近代都市。|Known as megatall skyscrapers city.","20,33,55,87,117,160,227,301,373,454,521,640,772,895,1055,1230,1410,1515,1713,1842,2096,2218,2473,2830"));
			Rows.Add(new TownDataRow("town6","6","30","オダワ港|Odawa","美しい砂浜のビーチがある港町。|A port city, have beautiful white beach.","21,31,58,92,127,168,206,281,351,428,522,620,791,906,1052,1205,1359,1456,1619,1729,1970,2060,2385,2617"));
			Rows.Add(new TownDataRow("town7","7","31","アイマット村|Aimat","知る人ぞ知る漢方と薬草の村。|Traditional medicine and herbs are famous.","22,36,57,87,134,177,221,266,358,407,510,700,827,955,1099,1254,1394,1472,1630,1721,1984,2106,2511,2697"));
			Rows.Add(new TownDataRow("town8","8","32","アーグレトンの街|Argleton","噂で聞くことがあるが、幻の街と言われている。|It is a phantom town.","21,34,60,94,132,168,219,282,389,418,498,673,793,902,1037,1174,1310,1406,1547,1651,1877,1952,2312,2500"));
			Rows.Add(new TownDataRow("town9","9","33","ロト村|Roto","湖畔にある小さな村。|A small village near lake.","23,38,65,102,141,172,217,280,349,415,491,690,846,932,1114,1262,1385,1451,1596,1675,1948,2101,2547,2685"));
			Rows.Add(new TownDataRow("town10","10","34","セドの町|Sedo","陶器の町として有名。|It is famous for pottery.","25,37,62,100,148,188,236,290,351,409,501,709,825,945,1071,1201,1311,1383,1504,1582,1834,1987,2620,2519"));
			Rows.Add(new TownDataRow("town11","11","35","バクリ市|Bakuri","古代から海洋都市として繁栄した港湾都市。|A port city prospering from ancient times.","20,35,58,84,127,179,255,331,370,501,600,549,688,791,947,1131,1333,1470,1697,1875,2109,2282,2366,2666"));
			Rows.Add(new TownDataRow("town12","12","36","ハトポ市|Hatopo","混沌としていて、汚染が進む大都市。|A big, chaostic,polluted town.","21,37,62,90,135,190,267,343,388,516,616,542,690,784,919,1108,1320,1453,1696,1894,2128,2340,2404,2668"));
			Rows.Add(new TownDataRow("town13","13","37","カトゥラの町|Katura","絹などの繊維業を主産業とする町。|The main industries are textile fabrics.","19,36,60,88,132,184,255,330,396,493,584,560,671,743,900,1045,1243,1394,1607,1799,2009,2185,2208,2482"));
			Rows.Add(new TownDataRow("town14","14","38","ジュカイ区|Jyukai","深い森に佇む町。|Located in the deep forests.","20,37,63,92,138,191,260,334,400,496,580,600,688,771,912,999,1193,1353,1568,1775,1977,2182,2202,2130"));
			Rows.Add(new TownDataRow("town15","15","39","ワイトアの町|Waitoa","川沿いの美しい町。|The most beautiful city located along a river.","21,39,63,94,140,192,258,329,393,486,567,610,717,832,875,942,1134,1303,1500,1712,1899,2108,2139,2289"));
			Rows.Add(new TownDataRow("town16","16","40","イーストランド|Eastland","世界最大の都市。|The biggest city in the world.","22,38,66,99,145,198,262,331,395,483,559,590,754,855,933,1015,1057,1237,1431,1661,1843,2100,2225,2244"));
			Rows.Add(new TownDataRow("town17","17","41","サクラン市|Sakuran","毎日のように灰が積もっている火山の町。|Be covered with ash everyday by erupting volcano.","23,40,66,104,150,204,268,333,401,482,556,588,791,905,990,1086,1132,1173,1393,1631,1831,2137,2360,2335"));
			Rows.Add(new TownDataRow("town18","18","42","タマネの村|Tamane","信心深い村人が住む小さな村。|Small village, devout villagers live.","24,32,67,100,147,198,257,320,383,460,527,691,796,906,1002,1101,1165,1237,1307,1545,1729,2024,2305,2282"));
			Rows.Add(new TownDataRow("town19","19","43","ゲイリ工場|Gary","巨大な工場の町。|A huge factory town.","23,38,66,102,145,195,249,309,370,440,501,580,813,927,1035,1147,1229,1260,1390,1462,1720,1979,2349,2370"));
			Rows.Add(new TownDataRow("town20","20","44","ウプキト村|Upkito","世界最古の文明を持った部族がいる村。|Has the world's most ancient tribal civilizations.","22,37,65,99,142,192,247,310,368,446,509,688,790,895,1000,1102,1189,1278,1369,1517,1651,1928,2243,2260"));
			Rows.Add(new TownDataRow("town21","21","45","ホフク区域|Hohuku","カメラも持ち込めない軍事国家。|Military nation, you cannot bring camera.","21,35,61,94,136,182,233,299,357,435,502,666,774,873,990,1104,1224,1332,1452,1580,1761,1787,2165,2299"));
			Rows.Add(new TownDataRow("town22","22","46","メーム遺跡|Mame","この街では5つの古代遺跡が必見。|You must see five ancient ruins in this town.","19,34,60,90,133,182,242,313,325,462,540,630,728,807,951,1024,1181,1327,1488,1666,1842,1971,2180,2245"));
			// The final row fills index 23, the highest rowIds value. A new row must be added
			// after it and get a matching enum member and rowNames entry.
			Rows.Add(new TownDataRow("town23","23","47","ピセンの街|Pisen","かつては刀剣の産地として栄えた街。|A town once flourished as a produce of swords.","25,36,63,96,140,190,249,317,375,462,534,661,754,846,940,1028,1129,1268,1408,1608,1766,1966,2104,2280"));
		}

		// Singleton Constructor
		public static TownData Instance
		{
			get
			{
				// The first read runs the nested type's static initializer, which calls the
				// constructor once. Every caller then shares the same object and the same public
				// Rows list, so a change to Rows is seen everywhere.
				return NestedTownData.instance;
			}
		}

		
		// Generic Row Getter by row name as string
		public IGoogle2uRow GetGenRow(string in_RowString) {
			
			IGoogle2uRow targetRow = null;
				
			try{
				// Enum.Parse is case-sensitive here, so "Town3" throws ArgumentException while
				// "town3" yields 3 and returns Rows[3]. A numeric string such as "30" parses to 30
				// even though no member has that value. Rows[30] then throws
				// ArgumentOutOfRangeException, which is also caught below because it derives from
				// ArgumentException.
				targetRow = Rows[(int)Enum.Parse(typeof(rowIds),in_RowString)];
			}
			catch (System.ArgumentException) {
				// The same message is logged for an unknown name, a null string and an
				// out-of-range numeric string. The method then returns null rather than throwing,
				// so callers must check the result.
				Debug.LogError(in_RowString +" is not a member of the rowIds enumeration.");
			}
				
			return targetRow;	
		}
		
		
		// Generic Row Getter by rowID Enum
		public IGoogle2uRow GetGenRow(rowIds in_RowID) {
			
			IGoogle2uRow targetRow = null;
				
			try{
				// The cast gives the list index directly, for example rowIds.town5 reads Rows[5],
				// with no parsing or search.
				targetRow = Rows[(int)in_RowID];
			}catch (KeyNotFoundException ex){
				Debug.LogError(in_RowID + " not found: " + ex.Message);
			}
				
			// Returns the row typed as IGoogle2uRow, for code that handles rows of different
			// tables the same way.
			return targetRow;
		}
		
		
		// Strongly Typed Row Getter by rowID Enum
		public TownDataRow GetRow(rowIds in_RowID) {	
			
			TownDataRow targetRow = null;
				
			try{
				// Same index lookup as the generic getter, but the result keeps its TownDataRow
				// type, so callers can reach its fields without a cast.
				targetRow = Rows[(int)in_RowID];
			}catch (KeyNotFoundException ex){
				Debug.LogError(in_RowID + " not found: " + ex.Message);
			}
				
			return targetRow;
		}
		
		
		// Strongly Typed Row Getter by row ID as string. Use this one of the others are not available for some reason.
		public TownDataRow GetRow(string in_RowString) {
			
			TownDataRow targetRow = null;
				
			try{
				// Same parse-then-index path as the generic string getter; a caught failure logs
				// and leaves targetRow null.
				targetRow = Rows[(int)Enum.Parse(typeof(rowIds),in_RowString)];
			}
			catch (System.ArgumentException) {
				Debug.LogError(in_RowString +" is not a member of the rowIds enumeration.");
			}
				
			return targetRow;
			
		}
		
	} // TownData class 
} // namespace Google2u
