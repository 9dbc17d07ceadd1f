/// <summary>
/// Stores an int with a check string from GTool.SETMD5; GetValue resets the value to 0 when
/// GTool.CheckMD5 rejects the pair, and every write refreshes the string.
/// </summary>
[System.Serializable]
public class DataInt
{
    public int value;
    public string MD5;

    public virtual int GetValue()
    {
        if (!GTool.CheckMD5(MD5, value))
        {
            SetValue(0);
        }
        return value;
    }
    public virtual void AddValue(int _value)
    {
        int sum = GetValue() + _value;
        SetValue(sum);
    }
    public virtual void SetValue(int _value)
    {
        value = _value;
        MD5 = GTool.SETMD5(value);
    }
}
