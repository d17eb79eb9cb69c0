/*
 * Snaps each direct child's local position to whole units and resets its scale to one. For
 * example, (1.4, 2.6, 0) becomes (1, 3, 0).
 */
using UnityEngine;

public class OrganizeChild : MonoBehaviour {

	public void Organize(){
		foreach( Transform child in transform ){
			Vector3 tempChildPos = child.localPosition;
			tempChildPos.x = Mathf.RoundToInt( tempChildPos.x );
			tempChildPos.y = Mathf.RoundToInt( tempChildPos.y );
			tempChildPos.z = Mathf.RoundToInt( tempChildPos.z );
			child.localPosition = tempChildPos;
			child.localScale = Vector3.one;
		}
	}
}
