/*
 * Holds a fixed table of 56 text rows and answers lookups into it. Each row pairs a key with a
 * number and with text in two languages separated by '|'. LangData is one shared instance, built
 * on the first read of Instance. Its Rows list is filled in the same order as the rowIds enum and
 * the rowNames array. Lookups by name or by enum value become an integer position in Rows, so the
 * order of those three decides which row comes back, not the number passed to each row.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


namespace Google2u
{
	public sealed class LangData : IGoogle2uDB
	{
		/// <summary>
		/// Each value's position equals its row's index in Rows. Adding a key here means adding its
		/// row at the same place in the constructor and in rowNames.
		/// </summary>
		public enum rowIds
		{
			cap,
			capacity,
			spd,
			speed,
			def,
			defence,
			rpr,
			repair,
			whenAuto,
			moreCap,
			spdUp,
			tap,
			needExp,
			noMoney,
			noCrystal,
			profit,
			traveling,
			goldenBox100,
			crystal100,
			breakDown,
			robber,
			lose,
			failed,
			result,
			giveUp,
			upgrade,
			affectAllWagon,
			reload,
			stickList,
			crewList,
			selectedItem,
			listReloaded,
			longPressToReload,
			crewFull,
			stickFull,
			auto,
			trade,
			myWagon,
			remove,
			removeFromList,
			hire,
			attach,
			allUnlocked,
			noMoreUnlock,
			bigWagon,
			fastWagon,
			noThanks,
			watchAd,
			useCrystal,
			notReady,
			adSponser,
			foundMoney,
			upgradeLimit,
			startSelling,
			inAppPurchase,
			buy
		}
		
		/// <summary>
		/// Runs parallel to rowIds: rowNames[i] is the key of Rows[i].
		/// </summary>
		public string [] rowNames  = { 
			"cap",
			"capacity",
			"spd",
			"speed",
			"def",
			"defence",
			"rpr",
			"repair",
			"whenAuto",
			"moreCap",
			"spdUp",
			"tap",
			"needExp",
			"noMoney",
			"noCrystal",
			"profit",
			"traveling",
			"goldenBox100",
			"crystal100",
			"breakDown",
			"robber",
			"lose",
			"failed",
			"result",
			"giveUp",
			"upgrade",
			"affectAllWagon",
			"reload",
			"stickList",
			"crewList",
			"selectedItem",
			"listReloaded",
			"longPressToReload",
			"crewFull",
			"stickFull",
			"auto",
			"trade",
			"myWagon",
			"remove",
			"removeFromList",
			"hire",
			"attach",
			"allUnlocked",
			"noMoreUnlock",
			"bigWagon",
			"fastWagon",
			"noThanks",
			"watchAd",
			"useCrystal",
			"notReady",
			"adSponser",
			"foundMoney",
			"upgradeLimit",
			"startSelling",
			"inAppPurchase",
			"buy"
			};


		public List<LangDataRow> Rows = new List<LangDataRow>( ) ;

		/// <summary>
		/// The constructor is private, so Instance holds the only table. Lookups do not use the
		/// second argument: several rows pass "0", yet each is still found by its position. For
		/// example, noCrystal is Rows[14] because it is the fifteenth value of rowIds.
		/// </summary>
		private LangData()
		{ 
			Rows.Add( new LangDataRow ("cap","0","積載量|Cap"));
			Rows.Add( new LangDataRow ("capacity","1","積載量|Capacity"));
			Rows.Add( new LangDataRow ("spd","2","速度|Spd"));
			Rows.Add( new LangDataRow ("speed","3","速度|Speed"));
			Rows.Add( new LangDataRow ("def","4","防御|Def"));
			Rows.Add( new LangDataRow ("defence","5","防御|Defence"));
			Rows.Add( new LangDataRow ("rpr","6","修理|Rpr"));
			Rows.Add( new LangDataRow ("repair","7","修理|Repair"));
			Rows.Add( new LangDataRow ("whenAuto","8","自動ワゴン時|when Auto"));
			Rows.Add( new LangDataRow ("moreCap","9","積載量増やす?|More capacity?"));
			Rows.Add( new LangDataRow ("spdUp","10","スピードアップする?|Speed up?"));
			Rows.Add( new LangDataRow ("tap","11","タップ|Tap"));
			Rows.Add( new LangDataRow ("needExp","12","経験値が足りません|Need more experience."));
			Rows.Add( new LangDataRow ("noMoney","13","お金が足りません|Not enough money."));
			Rows.Add( new LangDataRow ("noCrystal","0","クリスタルが足りません|Not enough crystal."));
			Rows.Add( new LangDataRow ("profit","14","収益|You get a profit"));
			Rows.Add( new LangDataRow ("traveling","15","移動中です|Now Traveling"));
			// The \n escapes put real line breaks into the text; here the Japanese half starts
			// with one.
			Rows.Add( new LangDataRow ("goldenBox100","16","\n金の宝箱\n100%出現 !|100% chance\nto get golden box !"));
			Rows.Add( new LangDataRow ("crystal100","17","\nクリスタル\n100%入手 !|100% chance\nto get crystal !"));
			Rows.Add( new LangDataRow ("breakDown","18","ワゴンが故障した !\n連打で修理だ !|Your wagon has breaken down!\nTap to repair !"));
			Rows.Add( new LangDataRow ("robber","19","盗賊だ !\n連打して撃退しろ !|Robbers!\nTap to Fight !"));
			Rows.Add( new LangDataRow ("lose","20","負けてしまった...\nワゴンをアップグレードして\n防御力をあげよう|You Lose...\nYou might need to upgrade\nyour defence skill."));
			Rows.Add( new LangDataRow ("failed","21","失敗した...\nワゴンをアップグレードして\n修理力をあげよう|You Failed...\nYou might need to upgrade\nyour repair skill."));
			Rows.Add( new LangDataRow ("result","22","結果|Result"));
			Rows.Add( new LangDataRow ("giveUp","23","あきらめる|Give up"));
			Rows.Add( new LangDataRow ("upgrade","24","アップグレード|Upgrades"));
			Rows.Add( new LangDataRow ("affectAllWagon","25","全ワゴン共通|Affect all wagons"));
			Rows.Add( new LangDataRow ("reload","26","リロード|Reload"));
			Rows.Add( new LangDataRow ("stickList","27","ステッカーリスト|Sticker List"));
			Rows.Add( new LangDataRow ("crewList","28","乗組員リスト|Crew List"));
			Rows.Add( new LangDataRow ("selectedItem","29","選択中のアイテム|Selected Item"));
			Rows.Add( new LangDataRow ("listReloaded","30","リストが更新されました|List reloaded."));
			Rows.Add( new LangDataRow ("longPressToReload","31","リストを更新するには長押ししてください|Long press to reload the list."));
			Rows.Add( new LangDataRow ("crewFull","0","乗組員リストに空きがありません|Crew list is full."));
			Rows.Add( new LangDataRow ("stickFull","0","ステッカーリストに空きがありません|Sticker list is full."));
			Rows.Add( new LangDataRow ("auto","0","自動ワゴン中|Auto"));
			Rows.Add( new LangDataRow ("trade","0","取引|trade"));
			Rows.Add( new LangDataRow ("myWagon","0","マイワゴン|My Wagon"));
			Rows.Add( new LangDataRow ("remove","0","はずす|Remove"));
			Rows.Add( new LangDataRow ("removeFromList","0","リストから\n削除する|Remove\nfrom List"));
			Rows.Add( new LangDataRow ("hire","0","雇う|Hire"));
			Rows.Add( new LangDataRow ("attach","0","つける|Attach"));
			Rows.Add( new LangDataRow ("allUnlocked","0","おめでとうございます !\n全てのワゴンと街、アイテム\n乗組員がアンロックされました|Congratulations!\nYou unlocked all wagons,\nTowns, Items and Crews."));
			Rows.Add( new LangDataRow ("noMoreUnlock","0","全ての要素がアンロック済です|No more features to unlock."));
			Rows.Add( new LangDataRow ("bigWagon","0","ワゴンの積載量が2倍になります|Double your wagon's capacity "));
			Rows.Add( new LangDataRow ("fastWagon","0","ワゴンの移動速度が早くなります\n(速度+100)|Speed up your wagon\n(Speed +100)"));
			Rows.Add( new LangDataRow ("noThanks","0","あとで|No thanks"));
			Rows.Add( new LangDataRow ("watchAd","0","動画広告を見る|Watch ad"));
			Rows.Add( new LangDataRow ("useCrystal","0","クリスタルを使う|Use crystal"));
			Rows.Add( new LangDataRow ("notReady","0","動画広告がありません|Not ready"));
			// Markup tags and the {0} placeholder are stored as part of the text. Both halves
			// carry the same {0}, in the composite form that string.Format fills.
			Rows.Add( new LangDataRow ("adSponser","0","<size=160%><#ff8080>広告スポンサー</color></size>から\n<size=160%><#FFC300>{0}Gold</color></size>\n受け取りました !|You got\n<size=160%><#FFC300>{0}Gold</color></size>\nfrom  <size=160%><#ff8080>Ad sponser!</size>"));
			Rows.Add( new LangDataRow ("foundMoney","0","お金を拾った\n{0}Gold|You found money.\n{0}Gold"));
			Rows.Add( new LangDataRow ("upgradeLimit","0","これ以上アップグレードできません|No more upgrades."));
			// Both halves hold {0} and {1} in the same roles, so whichever half is shown, filling
			// this text needs two arguments.
			Rows.Add( new LangDataRow ("startSelling","0","{0}が{1}の取引を開始|{0} start selling {1}"));
			Rows.Add( new LangDataRow ("inAppPurchase","0","アプリ内課金|In-App Purchase"));
			Rows.Add( new LangDataRow ("buy","0","購入|Buy"));
				}
		 
		private class NestedLangData
		{
			// Explicit static constructor to tell C# compiler
			// not to mark type as beforefieldinit
			static NestedLangData()
			{
			}
	
			/// <summary>
			/// Created the first time NestedLangData is touched, which only Instance does; the
			/// runtime runs this initializer once.
			/// </summary>
			internal static readonly LangData instance = new LangData();			
		}
		
		
		public static LangData Instance { get { return NestedLangData.instance; } }
		
		/// <summary>
		/// The parse is case-sensitive: "noMoney" finds Rows[13], while "NoMoney" is logged and
		/// gives null. A numeric string also parses. An out-of-range index or a null string raises
		/// a subclass of ArgumentException, so those cases also end in the log and a null result.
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
		/// The enum's underlying value is the index, for example rowIds.buy is 55 and returns
		/// Rows[55], the last row.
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
		
		public LangDataRow GetRow ( rowIds in_RowID  )
		{
			LangDataRow R =null;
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
		/// Does the same lookup as GetGenRow(string) but is typed as LangDataRow, so callers reach
		/// its members without a cast.
		/// </summary>
		public LangDataRow GetRow ( string in_RowString )
		{
			LangDataRow R =null;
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
