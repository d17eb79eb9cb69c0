/*
 * Drives one wagon on the map. It tweens the wagon between town positions, flips and animates its
 * sprite, and reacts to its isMoving, isBig, isFast and onWater flags. A manual trip reports its
 * arrival to WagonMgr.moveDone. In auto mode the wagon loops instead: a timer picks a random other
 * town, the trip ends in getAutoReward, and that pays idle money after a delay and schedules the
 * next trip. Speed changes and stop/resume kill the move tween and start a new one toward the
 * stored nextPos.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UniRx;
using UnityEngine.EventSystems;
using Google2u;

public class WagonActorCtrl : MonoBehaviour, IPointerDownHandler
{
    public WagonAttr thisWA;
    Tweener wagonMoveTwn;
    Tweener wagonAnimTwn;

    /// <summary>
    /// -1 means no destination, and arrival then skips moveDone.
    /// </summary>
    public int nextTownID = -1;
    public Vector2 nextPos = new Vector2();
    public bool isAuto, isStopped;
    public BoolReactiveProperty isMoving, isBig, isFast;
    public BoolReactiveProperty onWater = new BoolReactiveProperty(false);

    public Image wagonImg, shadowImg;
    public _2dxFX_ColorRGB FX_ColorRGB;

    float wagonHeight;
    System.IDisposable autoTravelTimer;
    System.IDisposable getRewardTimer;

    private void Start()
    {
        // Switches between the boat sprite and the land sprite. Changes are ignored until the game
        // reports that it has loaded.
        onWater.Where(x => GameMgr.Instance.isLoaded.Value)
            .Subscribe(x =>
            {
                if (x)
                {
                    tSetWagonSpr(DBMgr.Instance.getBoatSpr(thisWA.spriteID));
                }
                else
                {
                    tSetWagonSpr(DBMgr.Instance.getIconSpr(thisWA.spriteID));
                }
            });

        // Skipping the current value keeps Start from animating for the flags' initial values.
        isMoving.SkipLatestValueOnSubscribe()
            .Subscribe(x =>
            {
                if (x)
                {
                    tStartShakeAnim();
                }
                else
                {
                    tStopShakeAnim();
                }
            });

        isBig.SkipLatestValueOnSubscribe()
            .Subscribe(x =>
            {
                if (x)
                {
                    scaleUpWagon();
                }
                else
                {
                    scaleDownWagon();
                }
            });

        isFast.SkipLatestValueOnSubscribe()
            .Subscribe(x =>
            {
                if (x)
                {
                    speedUpWagon();
                }
                else
                {
                    speedDownWagon();
                }
            });
    }

    public void setWagon(WagonAttr wa)
    {
        thisWA = wa;
        tSetWagonSpr(DBMgr.Instance.getIconSpr(thisWA.spriteID));

        wagonHeight = thisWA.wagonHeight;
    }

    public void setPos(int townID)
    {
        thisWA.crntTown = townID;
        transform.localPosition = TownMgr.Instance.getTownWorldPos(townID);
    }

    public void setAuto(bool isAuto = true)
    {
        this.isAuto = isAuto;
        isBig.Value = false;
        isFast.Value = false;
        
        if (isAuto)
        {
            startAutoTravel();
        }
    }

    void startAutoTravel(float delay = 0)
    {
        if (!isAuto)
        {
            return;
        }

        autoTravelTimer = Observable.Timer(System.TimeSpan.FromSeconds(delay))
            .Subscribe(_ =>
            {
                // The int Random.Range excludes its maximum. Values at or above the current town
                // are shifted up by one, which skips the current town. For example, with
                // unlockedTownID 3 and crntTown 1, draws 0, 1 and 2 become towns 0, 2 and 3.
                int rndTown = Random.Range(0, TownMgr.Instance.unlockedTownID);
                if (thisWA.crntTown <= rndTown)
                {
                    rndTown += 1;
                }
                moveTo(rndTown);
            });
    }

    public void stopAutoTravel()
    {
        if (wagonMoveTwn != null)
        {
            // Completing the tween runs OnComplete while isAuto is still true, and that starts a
            // reward timer. The timers are disposed after this call so that new timer is cancelled
            // too.
            wagonMoveTwn.Complete();
        }

        if(autoTravelTimer != null)
        {
            autoTravelTimer.Dispose();
        }

        if(getRewardTimer != null)
        {
            getRewardTimer.Dispose();
        }

        isAuto = false;
    }

    public void getAutoReward(float delay = 2f)
    {
        getRewardTimer = Observable.Timer(System.TimeSpan.FromSeconds(delay))
            .Subscribe(_ =>
            {
                EntityMgr.Instance.createPopupUGUI("+" + thisWA.getAutoReward(),
                    transform.localPosition);

                WagonMgr.Instance.addIdleMoney(thisWA.getAutoReward());

                startAutoTravel(2f);
            });
    }

    public float moveTo (int townID)
    {
        // Returns 0 and ignores the request while a trip is under way.
        if(isMoving.Value)
        {
            return 0;
        }

        nextPos = TownMgr.Instance.getTownWorldPos(townID);
        nextTownID = townID;

        return moveTo(nextPos);
    }

    float moveTo(Vector2 pos)
    {
        // Distance is measured to nextPos, which both callers set before this call.
        float dist = Vector2.Distance(transform.localPosition, nextPos);
        // A distance of 300 at speed 100 takes 3 s. Fast with extraSpeed 50 takes 2 s.
        float duration = dist / thisWA.getSpeed();

        if (isFast.Value)
        {
            duration = dist / (thisWA.getSpeed() + WagonMgr.Instance.extraSpeed);
        }

        isMoving.Value = true;

        // Mirrors the wagon and its shadow when it heads left.
        if (transform.localPosition.x > nextPos.x)
        {
            wagonImg.rectTransform.DOScaleX(-1f, 0.4f);
            shadowImg.rectTransform.DOScaleX(-1f, 0.4f);
        }
        else
        {
            wagonImg.rectTransform.DOScaleX(1f, 0.4f);
            shadowImg.rectTransform.DOScaleX(1f, 0.4f);
        }

        wagonMoveTwn = transform.DOLocalMove(nextPos, duration)
            .SetEase(Ease.Linear)
            .OnUpdate(() =>
            {
                tCheckGround();
            })
            .OnComplete(() =>
            {
                // Cleared so stopMoving and completeMainWagon do nothing after arrival.
                wagonMoveTwn = null;

                if (isAuto)
                {
                    getAutoReward();
                }
                else if (nextTownID >= 0)
                {
                    WagonMgr.Instance.moveDone(thisWA.wagonUID, nextTownID);
                }

                // crntTown changes after the arrival callbacks, so moveDone runs while the wagon
                // still holds its old town.
                thisWA.crntTown = nextTownID;
                isMoving.Value = false;
            });

        return duration;
    }

    public void stopMoving()
    {
        if(!isMoving.Value)
        {
            return;
        }

        if (wagonMoveTwn != null)
        {
            // Kill(false) skips OnComplete, so no reward and no moveDone. isStopped lets
            // resumeMoving continue the trip.
            wagonMoveTwn.Kill(false);
            isMoving.Value = false;
            isStopped = true;
        }
    }

    public float resumeMoving()
    {
        if(!isStopped)
        {
            return 0;
        }

        isStopped = false;
        
        // Recomputes the duration from the current position at the current speed, so only the
        // remaining distance is covered.
        return moveTo(nextPos);
    }

    void scaleUpWagon()
    {
        transform.DOScale(Vector2.one * 2f, 1f);
    }

    void scaleDownWagon()
    {
        transform.localScale = Vector3.one;
        transform.DOPunchScale(Vector2.one, 0.4f, 10, 1f);
    }

    /// <summary>
    /// Restarting the tween makes the new speed apply to the rest of the trip.
    /// </summary>
    void speedUpWagon()
    {
        FX_ColorRGB.enabled = true;
        if (isMoving.Value)
        {
            stopMoving();
            resumeMoving();
        }
    }

    void speedDownWagon()
    {
        FX_ColorRGB.enabled = false;
        if (isMoving.Value)
        {
            stopMoving();
            resumeMoving();
        }
    }

    public void OnPointerDown(PointerEventData ped)
    {
        // A tap finishes the current trip at once and fires its arrival callbacks.
        completeMainWagon();
    }

    public void completeMainWagon()
    {
        if (wagonMoveTwn != null)
        {
            wagonMoveTwn.Complete();
        }
    }

    public bool hasBonus()
    {
        return (isBig.Value || isFast.Value);
    }

    void tSetWagonSpr(Sprite spr)
    {
        wagonImg.sprite = spr;
        shadowImg.sprite = spr;
    }

    void tStartShakeAnim()
    {
        // A wagon with wagonHeight above 0 rises to that height once. Otherwise it rocks on an
        // endless loop.
        if (wagonHeight>0)
        {
            wagonAnimTwn = wagonImg.transform
                .DOLocalMoveY(wagonHeight, 1.6f)
                .SetEase(Ease.InOutCubic);
        }
        else
        {
            wagonAnimTwn = wagonImg.transform
                .DOPunchRotation(Vector3.forward * -5f, 2f, 4, 1f)
                .SetLoops(-1);
        }
    }

    void tStopShakeAnim()
    {
        if(wagonAnimTwn != null)
        {
            wagonAnimTwn.Kill(false);
        }

        // A killed punch rotation can leave the image tilted, so the rotation is reset.
        wagonImg.transform.rotation = Quaternion.identity;

        if (wagonHeight > 0)
        {
            wagonImg.transform
                .DOLocalMoveY(0, 1.6f)
                .SetEase(Ease.InCubic);
        }
    }

    public void tCheckGround()
    {
        // Only wagons with wagonHeight 0 check for water, and they do it on every tween update.
        if(wagonHeight == 0)
        {
            onWater.Value = WagonMgr.Instance.checkGround(transform.localPosition);
        }
    }
}
