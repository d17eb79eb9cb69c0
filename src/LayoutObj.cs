/*
 * Places its children on a grid in local space. Child i goes to column i % columnNum and row i /
 * columnNum, scaled by coef and shifted by offset. While autoLayout is on, OnValidate reruns this
 * on every inspector change.
 */
using System.Collections.Generic;
using UnityEngine;

public class LayoutObj : MonoBehaviour {
	public bool autoLayout;
	public List<Transform> thisChild = new List<Transform>();
	[Range(1,11)] public int columnNum = 3;
	public Vector3 nextClmPos = new Vector3( 1, 0f, 0f );
	public Vector3 nextRowPos = new Vector3( 0f, 0f, 1 );
	[Range(0.5f, 3f)] public float coef = 1f;
	public Vector3 offset = new Vector3( 0f, 0f, 0f );

	void OnValidate(){
		if( autoLayout ){
			setLayout();
		}
	}

	[ContextMenu("setLayout")]
	public void setLayout(){
		thisChild.Clear();
		foreach( Transform child in transform ){
			thisChild.Add( child.GetComponent<Transform>() );
		}
		float rowNum = 0f;
		float clmNum = 0f;
		for( int i=0 ; i<thisChild.Count ; i++ ){
			// Integer division happens before the float store: with 3 columns, child 4 lands at
			// row 1, column 1.
			rowNum = i/columnNum;
			clmNum = i%columnNum;
			Vector3 tempVector = nextClmPos*clmNum + nextRowPos*rowNum;
			tempVector = tempVector*coef;
			thisChild[i].localPosition = tempVector +offset;
		}
	}
}
