/// <summary>
/// Adds experience and levels up repeatedly, carrying the surplus forward. Each new threshold is
/// the new level times 100.
/// </summary>
public class LvUpImpl {
    public int crntLv;
    public int nextExp;
    public int crntExp;

    public void addExp( int num ){
        crntExp += num;
        checkLvUp();
    }

    void checkLvUp(){
        if( nextExp <= crntExp ){
            crntLv++;
            crntExp -= nextExp;
            nextExp = crntLv*100;
            checkLvUp();
        }
    }
}
