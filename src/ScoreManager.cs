/*
 * Collects one level's scoring inputs and turns them into gold and score when the level is
 * settled. Props, damage, energy and remaining time are counted during play. settlement weighs
 * them with constants from GameApp.configur, and rest zeroes everything for the next run.
 */
using UnityEngine;
using System;

public class ScoreManager : Singleton<ScoreManager>
{
    [SerializeField]
    private float _score;
    [SerializeField]
    private int _gold;
    [SerializeField]
    private int _timeRemain;
    [SerializeField]
    private int _damage;
    [SerializeField]
    private int _energy;
    [SerializeField]
    private int _magn;
    [SerializeField]
    private int _clock;
    [SerializeField]
    private int _broom;

    public int Broom
    {
        get { return _broom; }
        set { _broom = value; }
    }

    public int Clock
    {
        get { return _clock; }
        set { _clock = value; }
    }
    public int TimeRemain
    {
        get { return _timeRemain; }
        set 
        { 
            _timeRemain = value;
            if (_timeRemain < 0)
            {
                _timeRemain = 0;
            }
        }
    }

    public int Damage
    {
        get { return _damage; }
        set { _damage = value; }
    }
    public int Energy
    {
        get { return _energy; }
        set { _energy = value; }
    }
    public int Magn
    {
        get { return _magn; }
        set { _magn = value; }
    }

    public void rest()
    {
        Gold = 0;
        Score = 0;
        Damage = 0;
        Magn = 0;
        Energy = 0;
        TimeRemain = 0;
        Clock = 0;
        Broom = 0;
    }
    public int Gold
    {
        get { return _gold; }
        set { _gold = value; }
    }

    public float Score
    {
        get { return _score; }
        set { _score = value; }
    }

    /// <summary>
    /// Prop types other than Magn, Clock and Broom are not counted.
    /// </summary>
    public void addProp(PropLogic item)
    {
        if (item.PropData.Type == ProtoCmd.ObjectType.Magn)
        {
            Magn++;
        }
        else if (item.PropData.Type == ProtoCmd.ObjectType.Clock)
        {
            Clock++;
        }
        else if (item.PropData.Type == ProtoCmd.ObjectType.Broom)
        {
            Broom++;
        }
    }
    

    /// <summary>
    /// Gold is star times the sum of the base amount and the talent bonus, so 3 stars with base 10
    /// and bonus 2 give 36. The score multiplier is picked by the level's stored Star rather than
    /// by the star argument, and a Star of 0 or less uses index 0. Only a positive star writes the
    /// score into the level, replacing the old value, and credits the gold. The PveScore broadcast
    /// goes out either way.
    /// </summary>
    public void settlement(LevelLogic ll, int star)
    {
        Gold = star * (GameApp.configur.starGoldConst + MainCharacter.Instance.talentFixT(SkillKind.PassStageGold));

        int tmp_index = ll.Star - 1 < 0 ? 0 : ll.Star -1;

        Score = (
                TimeRemain * GameApp.configur.timeConst +
                Damage * GameApp.configur.damageConst +
                Energy * GameApp.configur.energyConst +
                Magn * GameApp.configur.magnConst +
                Clock * GameApp.configur.clockConst +
                Broom * GameApp.configur.broomConst
                ) * GameApp.configur.scoreStar[tmp_index];

        if (star > 0)
        {
            ll.Score = (int)Score;
            MainCharacter.Instance.Gold += Gold;
        }
        Messager.Broadcast<int, int, int>(MainEType.PveScore.ToString(), (int)Score, Gold, star);
    }


}
