/*
 * Counts one round's bullets, bird appearances, kills and score as BattleUI reports events. At
 * GameEnd it times the round and checks the counts for consistency.
 */
using UnityEngine;

[System.Serializable]
public class GameData
{
    public int weaponfirenum;//初始化送子弹总数
    public int birdaddfire;//奖励机制送子弹
    public int fireUse;//子弹消耗数量
    public int fireshengxia;//剩余数量
    public int birdall;//飞机出现数量
    public int birdkill;//飞机消灭数量
    public float starttime;
    public float endtime;
    public float usetime;
    public int FirstCombo;
    public DataInt Score;
    public int gameendscore;
    public bool NoZuoBi;
    public GameData()
    {
        // The score is kept apart from BattleUI's own total, so Check_Score can compare the two.
        Score = new DataInt();
    }
    public virtual void AddScore(int value)
    {
        Score.AddValue(value);
    }
    public virtual int GetScore()
    {
        return Score.GetValue();
    }
    public virtual void SetFirstFireNum(int value)
    {
        weaponfirenum = value;
    }
    public virtual void SetBirdAddFire(int value)
    {
        birdaddfire += value;
    }
    public virtual void SetFireUse()
    {
        fireUse++;
    }
    public virtual void SetFireShengxia(int value)
    {
        fireshengxia = value;
    }
    public virtual void SetBirdNum()
    {
        birdall++;
    }
    public virtual void SetBirdKill()
    {
        birdkill++;
    }
    public virtual void SetUseTime()
    {
    }
    public virtual void SetFirstCommbo(int value)
    {
        FirstCombo = value;
    }
    public virtual void GameStart()
    {
        starttime = Time.time;
    }
    public virtual bool GameEnd(int value)
    {
        endtime = Time.time;
        usetime = endtime - starttime;
        gameendscore = value;
        Check(value);
        DebugLog();
        return NoZuoBi;
    }

    public virtual bool Check(int value)
    {
        // The score is compared only when the bullet check passes; NoZuoBi keeps the result for
        // GameEnd to return.
        return NoZuoBi = Check_Fire() ? Check_Score(value) : false;
    }
    public virtual bool Check_Fire()
    {
        bool @bool=false;
        // Passes while given bullets minus used and remaining stay under 100: 30 start + 5 bonus -
        // 20 used - 15 left = 0 passes.
        @bool = weaponfirenum + birdaddfire - fireUse-fireshengxia< 100 ? true : false;
        return @bool;
    }
    public virtual bool Check_Score(int value)
    {
        bool @bool = false;
        // value is BattleUI's GAME_Score, which must equal the sum of all AddScore calls.
        @bool = value == GetScore() ? true : false;
        return @bool;
    }
    public virtual void DebugLog()
    {
    }
}
