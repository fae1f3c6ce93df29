// 스테이지별 등장하는 적 종류
public class Stage
{
    public int[] enemyList;

    public Stage(int[] enemyList)
    {
        this.enemyList = enemyList;
    }
}
