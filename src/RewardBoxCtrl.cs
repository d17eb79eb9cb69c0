/*
 * A floating reward box that bobs until tapped. When tapped it credits its gold, plus one crystal
 * when withStone is set, shows a popup and destroys itself.
 */
using UniRx;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class RewardBoxCtrl : MonoBehaviour {
	public Button rewardBtn;
	private Tweener boxTwn;
	public int reward;
	public bool withStone;
	

	public void setBox(int reward){
		this.reward = reward;
		animBox();
	}


	public void animBox(){
		// A loop count of -1 repeats forever, yo-yoing between the start height and -8 each
		// second.
		boxTwn = rewardBtn.transform.DOLocalMoveY(-8.0f, 1.0f).SetEase(Ease.InOutCubic).SetLoops( -1, LoopType.Yoyo );
	}

	public void stopAnim(){
		if (boxTwn != null) {
			boxTwn.Kill();
		}
		rewardBtn.transform.localPosition = Vector3.zero;
	}

	public void boxPressed(){
		
		string str = "+" + reward;

		WagonMgr.Instance.addMoney(reward);
		AudioMgr.Instance.requestSfx(SfxType.Reward, true);

		if (withStone) {
			WagonMgr.Instance.addStone(1);
			str += "\n+<sprite=1>";
		}

		EntityMgr.Instance.createPopupUGUI(str, transform.localPosition);
		destroyBox();
	}

	public void destroyBox(){
		Destroy(gameObject);
	}



}
