/*
 * Shows an ad button for an AdType: it resets the image tween and label, activates, takes its text
 * from AdMgr, and slides the image to local x 0.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using UniRx;

public class AdBtnCtrl : MonoBehaviour
{
  public AdType adType;

  public Image adImg;
  public TextMeshProUGUI adTMP;
  public Vector3 adImgPos;

  public void initBtn()
  {
    adImg.transform.DOKill();
    adImg.transform.localPosition = adImgPos;

    adTMP.SetText(string.Empty);

    gameObject.SetActive(false);
  }

  public void showBtn(AdType adType)
  {
    this.adType = adType;

    // Restarts a slide that is still running from adImgPos.
    if (gameObject.activeInHierarchy)
    {
      initBtn();
    }

    gameObject.SetActive(true);

    adTMP.SetText(AdMgr.Instance.getAdBtnDes(this.adType));

    adImg.transform.DOLocalMoveX(0f, 0.8f).SetEase(Ease.OutBack);
  }


}
