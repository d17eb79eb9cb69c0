/*
 * Pages a list through a fixed row of toggles, where the toggle count is the page size. Subclasses
 * report the item count and fill a slice of toggles, and changePage wraps between the first and
 * last page before redrawing.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public abstract class BookCtrl<T1, T2> : MonoBehaviour where T2 : TglCtrl<T1> {
	public List<T2> tglList = new List<T2>();
	public Transform Tgls;
	public TextMeshProUGUI infoTMP;
	public TextMeshProUGUI pageTMP;
	
	public int contentsPerPage{ get { return tglList.Count; } }
	protected int maxPageNum = 1;
	protected int crntPageNum = 1;
	
	public void updateBook( bool doSort = false ){
		// Ceiling division: 7 items over 3 toggles gives 6/3+1 = 3 pages, and 0 items gives -1/3+1
		// = 1, since integer division truncates toward zero.
		maxPageNum = ( getMaxCount() -1 )/contentsPerPage + 1;
		pageTMP.SetText( crntPageNum+"/"+maxPageNum );
		int indexFrom = ( crntPageNum -1 )* contentsPerPage;
		int indexTo = indexFrom +contentsPerPage;
		int contentsNum = 0;

		// A page past the data resets every toggle and draws nothing.
		if( getMaxCount() <= indexFrom ){
			initContents();
			return ;
		}
		else if( indexTo < getMaxCount() ){
			contentsNum = contentsPerPage;
		}
		else{
			// The last page holds the remainder: for 7 items on page 3, indexFrom is 6, so one
			// toggle is filled.
			contentsNum = getMaxCount()-indexFrom;
		}

		setBook( indexFrom, contentsNum );
	}
	protected abstract void setBook( int indexFrom, int contentsNum );
	protected abstract int getMaxCount();

	public void changePage( int num ){
		int tempPageNum = crntPageNum+num;
		if( maxPageNum < tempPageNum ){
			crntPageNum = 1;
		}
		else if( tempPageNum < 1 ){
			crntPageNum = maxPageNum;
		}
		else{
			crntPageNum = tempPageNum;
		}

		updateBook();
	}

	protected virtual void initContents() {
		Tgls.gameObject.SetActive( false );
		for( int i=0; i<tglList.Count; i++ ){
			tglList[i].initTgl();
		}
		Tgls.gameObject.SetActive( true );
	}

	public abstract void tglClicked( T1 attr );
	public abstract void tglSelected( T1 attr );
}
