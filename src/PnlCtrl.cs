/*
 * Shows or hides its own GameObject. Closing does the same as initializing.
 */
using UnityEngine;

public class PnlCtrl : MonoBehaviour {

    public void initPnl() {
		gameObject.SetActive( false );
	}
	
	public void setPnl() {
		gameObject.SetActive( true );
	}

	public void closePnl() {
		initPnl();
	}
}
