using UniRx;

public class ObservableLongPointerDownTrigger : LongPressImpl
{
    Subject<Unit> onLongPointerDown = new Subject<Unit>();

    public override void btnLongPress()
    {
        base.btnLongPress();
        onLongPointerDown.OnNext(Unit.Default);
    }

    public IObservable<Unit> OnLongPointerDownAsObservable()
    {
        return onLongPointerDown;
    }
}
