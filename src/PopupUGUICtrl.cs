using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Advertisements;
using TMPro;
using UnityEngine.UI;

public class PopupUGUICtrl : MonoBehaviour
{
    public TextMeshProUGUI thisTMP;
    private float initLifeTime = 1f;

    public Vector2 targetPos = Vector2.up * 32;

    public void setPopup(string str, float delay = 0)
    {
        thisTMP.SetText(str);
        // After delay, punch, fade and drift run together; they last initLifeTime (1 s), fade only
        // to alpha 0.3, then destroy the popup.
        DOTween.Sequence()
            .AppendInterval(delay)
            .Append(transform.DOPunchScale(Vector3.one * 0.5f, 0.2f, 10))
            .Join(thisTMP.DOFade(0.3f, initLifeTime).SetEase(Ease.InExpo))
            .Join(transform.DOLocalMove(transform.localPosition + (Vector3)targetPos, initLifeTime).SetEase(Ease.OutCubic))
          .OnComplete(() => autoDestroy())
            .Play();
    }

    private void autoDestroy()
    {
        transform.DOComplete();
        Destroy(gameObject);
    }
}
