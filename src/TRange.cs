/// <summary>
/// A span of values from Min to Max.
/// </summary>
[System.Serializable]
public struct TRange
{
    public float Min;
    public float Max;

    public TRange(float iMin, float iMax)
    {
        Min = iMin;
        Max = iMax;
    }
}
