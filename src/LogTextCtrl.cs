/*
 * Keeps the six most recent log strings and mirrors them into UI Text fields, with the newest in
 * the last slot.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LogTextCtrl : MonoBehaviour {

	[HideInInspector] 
	public string[] logStrings = new string[logNum];
	[HideInInspector] 
	public List<Text> logUIText = new List<Text>();
	/// <summary>
	/// Static so it can size logStrings in the field initializer. logUIText must hold at least this
	/// many entries, because both Log and clearLog index it up to logNum-1.
	/// </summary>
	static int logNum = 6;

	public void Log( string str, float duration = 0.2f ){
		if( duration < 0f ){ duration = 0f; }
		// Shifts every line up one slot, dropping the oldest, and shows the newest string last.
		for( int i=0; i<logNum-1; i++ ){
			logStrings[i] = logStrings[i+1];
			logUIText[i].text = logStrings[i];
		}
		logStrings[ logNum-1 ] = str;
		logUIText[ logNum-1 ].text = str;
	}

	public void clearLog(){
		for( int i=0; i<logNum; i++ ){
			logStrings[i] = string.Empty;
			logUIText[i].text = logStrings[i];
		}
	}

	[ContextMenu("resetInspector")]
	public void resetInspector(){
		GameMgr.tSetAllChildToList<Text>( transform, logUIText );
	}
}
