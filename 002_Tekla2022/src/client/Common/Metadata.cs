// 记录的元数据
public sealed class Metadata
{
    /// <summary>
    /// Start and end are plain longs stored as given; no setter compares them or checks their
    /// range.
    /// </summary>
    private long startTime;
    private long endTime;
    private string name;
    private string description;
    private string comment;

    // 获取开始时间
    public long GetStartTime()
    {
        return this.startTime;
    }

    // 设置开始时间
    public void SetStartTime(long value)
    {
        this.startTime = value;
    }

    // 获取结束时间
    public long GetEndTime()
    {
        return this.endTime;
    }

    // 设置结束时间
    public void SetEndTime(long value)
    {
        this.endTime = value;
    }

    // 名称
    public string Name
    {
        // Name is the only value exposed as a property; the others use pairs of get and set
        // methods.
        get
        {
            return this.name;
        }
        set
        {
            this.name = value;
        }
    }

    // 获取描述
    public string GetDescription()
    {
        return this.description;
    }

    // 设置描述
    public void SetDescription(string value)
    {
        // The setters store whatever they receive, null included.
        this.description = value;
    }

    // 获取备注
    public string GetComment()
    {
        return this.comment;
    }

    // 设置备注
    public void SetComment(string value)
    {
        this.comment = value;
    }
}
