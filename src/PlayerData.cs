/// <summary>
/// Serializable player save data that holds gold and score as checked DataInt values, audio
/// volumes, flags, and arrays of bird groups, guns and characters. The constructor leaves the
/// arrays null. CheckData sizes them from three sections of GameJson.GetJson_Hero(), and it then
/// moves the equipped gun or character back to index 0 if that one is not owned. The equip, buy and
/// list methods all index these arrays directly, so CheckData or loaded data must fill them first.
/// </summary>
[System.Serializable]
public class PlayerData : SaveData
{
    public bool DobuldGold;
    public bool RemmoveAtIAD;
    public DataInt Gold;
    public DataInt Score;
    public float MusicValue;
    public float BGMValue;
    public ClassDataBird[] AllDataBirdS;
    public DataGun[] AllDataGun;
    public DataPlayer[] AllPlayer;
    public int EquipGun;
    public int EquipPlayer;
    public bool fenxiang;

    public virtual int GetGold()
    { return Gold.GetValue(); }
    public virtual void AddGold(int value)
    { Gold.AddValue(value); }
    public virtual int GetScore()
    { return Score.GetValue(); }
    /// <summary>
    /// Passes value to SetValue, so the score becomes value instead of being added to the old
    /// score, and its check string is recomputed.
    /// </summary>
    public virtual void AddScore(int value)
    { Score.SetValue(value); }
    public virtual float GetBGMValue()
    { return BGMValue; }
    public virtual void SetBGMValue(float value)
    { BGMValue = value; }
    public virtual float GetMusicValue()
    { return MusicValue; }
    public virtual void SetMusicValue(float value)
    { MusicValue = value; }
    public virtual bool GetIsFenXiang()
    { return fenxiang; }
    public virtual void SetIsFenXiang()
    { fenxiang = true; }
    public override void CheckData()
    {
        JSON.JSONNode data = GameJson.GetJson_Hero()["bird"];
        int count = data.Count;
        int i;
        // A null array or one whose length differs from the JSON count is replaced by fresh
        // entries built with Ini. When the lengths match, the existing entries are kept and each
        // one runs CheckData against its own JSON node.
        if (AllDataBirdS == null || AllDataBirdS.Length != count)
        {
            AllDataBirdS = new ClassDataBird[count];
            for (i = 0; i < count; i++)
            {
                AllDataBirdS[i] = new ClassDataBird();
                AllDataBirdS[i].Ini(i, data[i]);
            }
        }
        else
        {
            for (i = 0; i < count; i++)
            {
                AllDataBirdS[i].CheckData(i, data[i]);
            }
        }
        data = GameJson.GetJson_Hero()["枪"];
        count = data.Count;
        // Gun entries are left untouched when the length already matches; only a null or
        // differently sized array is rebuilt.
        if (AllDataGun == null || AllDataGun.Length != count)
        {
            AllDataGun = new DataGun[count];
            for (i = 0; i < count; i++)
            {
                AllDataGun[i] = new DataGun();
                AllDataGun[i].Ini(i, data[i]);
            }
        }
        data = GameJson.GetJson_Hero()["人物"];
        count = data.Count;
        if (AllPlayer == null || AllPlayer.Length != count)
        {
            AllPlayer = new DataPlayer[count];
            for (i = 0; i < count; i++)
            {
                AllPlayer[i] = new DataPlayer();
                AllPlayer[i].Ini(i, data[i]);
            }
        }
        // Runs after all the arrays are rebuilt, so the ownership checks read the current entries.
        if (!GetEquipGun().GetOwn())
            SetEquipGun(0);
        if (!GetEquipPlayer().GetOwn())
            SetEquipPlayer(0);
    }
    public virtual int GetAddCombo()
    {
        int total;
        JSON.JSONNode data = GameJson.GetJson_Hero()["bird"];
        total = 0;
        // Group i is paired with JSON node data[i], so the array order must follow the "bird"
        // section. For example, groups that return 2, 0 and 3 give a total of 5.
        for (var i = 0; i < AllDataBirdS.Length; i++)
        {
            total += AllDataBirdS[i].GetAddCombo(data[i]);
        }
        return total;
    }
    public virtual int GetEquipPlayerID()
    {
        return EquipPlayer;
    }
    public virtual DataPlayer GetEquipPlayer()
    {
        return AllPlayer[EquipPlayer];
    }
    public virtual void SetEquipPlayer(int id)
    {
        EquipPlayer = id;
    }
    public virtual void BuyPlayer(DataPlayer dataplayer)
    {
        // The entry is found by the passed object's id, so the entry that is bought is the one
        // stored in AllPlayer. EquipPlayer is not changed.
        AllPlayer[dataplayer.id].Buy();
    }
    public virtual int GetEquipGunID()
    {
        return EquipGun;
    }
    public virtual DataGun GetEquipGun()
    {
        return AllDataGun[EquipGun];
    }
    public virtual void BuyGun(DataGun SelectDataGun)
    {
        AllDataGun[SelectDataGun.id].Buy();
        // Buying a gun also equips it.
        SetEquipGun(SelectDataGun.id);
    }
    public virtual void SetEquipGun(int id)
    {
        EquipGun = id;
    }
    public virtual bool GetEquipIsOwn(int id)
    {
        return AllDataGun[id].GetOwn();
    }
    public virtual void BuyBrid(DataBird dataBird)
    {
        DataBird tempdata = null;
        // Maps the passed bird to the instance stored in AllDataBirdS, so Buy changes the saved
        // state.
        tempdata = GetBirdData(dataBird);
        tempdata.Buy();
    }
    public virtual DataBird GetBirdData(DataBird dataBird)
    {
        // type selects the group and id selects the bird in it; type 3 with id 1 reads
        // AllDataBirdS[3].DataBirdS[1].
        return AllDataBirdS[dataBird.type].DataBirdS[dataBird.id];
    }
    public virtual System.Collections.Generic.List<BirdIniData> GetFightBirdList()
    {
        int count;
        int icount;
        System.Collections.Generic.List<BirdIniData> birdList = new System.Collections.Generic.List<BirdIniData>();
        count = AllDataBirdS.Length;
        // Starts at group 2, so groups 0 and 1 are skipped. Only owned birds are added, and the
        // list is empty if none are owned.
        for (var i = 2; i < count; i++)
        {
            icount = AllDataBirdS[i].DataBirdS.Length;
            for (int j = 0; j < icount; j++)
            {
                if (AllDataBirdS[i].DataBirdS[j].GetOwn())
                {
                    birdList.Add(AllDataBirdS[i].DataBirdS[j].GetIniData());
                }
            }
        }
        return birdList;
    }
    public virtual System.Collections.Generic.List<BirdIniData> GetDefaultBirdList()
    {
        int count;
        int icount;
        System.Collections.Generic.List<BirdIniData> birdList;
        int i;
        birdList = new System.Collections.Generic.List<BirdIniData>();
        // Reads group 1 only, which GetFightBirdList skips.
        i = 1;
        icount = AllDataBirdS[i].DataBirdS.Length;
        for (var j = 0; j < icount; j++)
        {
            if (AllDataBirdS[i].DataBirdS[j].GetOwn())
            {
                birdList.Add(AllDataBirdS[i].DataBirdS[j].GetIniData());
            }
        }
        return birdList;
    }
    public PlayerData()
    {
        // Both counters start as new DataInt objects with an empty check string, and both volumes
        // start at 1.
        Gold = new DataInt();
        Score = new DataInt();
        MusicValue = 1;
        BGMValue = 1;
    }
}
