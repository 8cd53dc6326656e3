/// <summary>
/// Names the junior and the senior buff as two values.
/// </summary>
public enum BuffMode
{
    JuniorBuff,
    SeniorBuff
}
