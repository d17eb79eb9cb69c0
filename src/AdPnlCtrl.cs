/*
 * Drives a panel that offers a Big or Fast wagon bonus for either a video ad or one crystal.
 * setPnl records the AdType, and closePnl, adBtnPressed and stoneBtnPressed later switch on it.
 * The ad choice, the no-thanks button and a paid crystal choice all end in closePnl, which resumes
 * the wagon for Fast before hiding the panel. Start wires the three button handlers once.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UniRx;


public class AdPnlCtrl : MonoBehaviour
{
  public TextMeshProUGUI bnsTMP;
  public TextMeshProUGUI watchAdTMP;
  public TextMeshProUGUI noThanksTMP;
  public TextMeshProUGUI useStoneTMP;

  public Button ngBtn;
  public Button adBtn;
  public Button stoneBtn;

  public AdType crntAdType;

  void Start()
  {
    ngBtn.OnClickAsObservable().Subscribe(x => 
    {
      closePnl();
    });

    adBtn.OnClickAsObservable().Subscribe(x => 
    {
      adBtnPressed();
    });

    stoneBtn.OnClickAsObservable().Subscribe(x => 
    {
      stoneBtnPressed();
    });

    noThanksTMP.SetText(DBMgr.Instance.getStr("noThanks"));
    useStoneTMP.SetText("<sprite=1><size=10>x1\n" + DBMgr.Instance.getStr("useCrystal"));
  }

  public void initPnl()
  {
    gameObject.SetActive(false);
  }

  public void setPnl(AdType adType)
  {
    crntAdType = adType;

    // The ad button can only be clicked when a video is ready, and the label set below says the
    // same.
    adBtn.interactable = AdMgr.Instance.VideoAdIsReady;

    gameObject.SetActive(true);

    string tmp = string.Empty;
    switch (adType)
    {
      case AdType.Big:
        tmp = DBMgr.Instance.getStr("bigWagon");
        break;
      case AdType.Fast:
        tmp = DBMgr.Instance.getStr("fastWagon");
        break;
      // GetItem leaves the bonus text empty.
      case AdType.GetItem:

        break;
    }

    if (AdMgr.Instance.VideoAdIsReady)
    {
      watchAdTMP.SetText("<sprite=14>\n" + "<size=10>" + DBMgr.Instance.getStr("watchAd"));
    }
    else
    {
      watchAdTMP.SetText("<sprite=14>\n" + "<size=10>" + DBMgr.Instance.getStr("notReady"));
    }

    bnsTMP.SetText(tmp);

  }

  public void closePnl()
  {
    switch (crntAdType)
    {
      case AdType.Big:
        break;
      case AdType.Fast:
        WagonMgr.Instance.resumeWagon();
        break;
      case AdType.GetItem:
        break;
    }

    initPnl();
  }

  public void adBtnPressed()
  {
    // For GetItem no ad is shown, but the panel still closes.
    switch (crntAdType)
    {
      case AdType.Big:
        AdMgr.Instance.showVideoAd(crntAdType);
        break;
      case AdType.Fast:
        AdMgr.Instance.showVideoAd(crntAdType); 

        break;
    }

    // For Fast, closing right after the ad call also resumes the wagon.
    closePnl();
  }

  public void stoneBtnPressed()
  {
    // Without a crystal, the message appears and the panel stays open.
    if (WagonMgr.Instance.checkStone(1) == false)
    {
      WagonMgr.Instance.showMsgPnl(DBMgr.Instance.getStr("noCrystal"));
      return;
    }

    // One crystal is spent before the matching bonus is applied.
    WagonMgr.Instance.consumeStone(1);
    switch (crntAdType)
    {
      case AdType.Big:
        WagonMgr.Instance.doBigWagon();
        break;
      case AdType.Fast:
        WagonMgr.Instance.doFastWagon();
        break;
    }

    closePnl();
  }
}
