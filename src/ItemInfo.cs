/// <summary>
/// Mutable record for one card item: title, description and code strings plus priority, sequence
/// and rank integers, each behind a plain get/set property; description and code start empty, while
/// title starts null.
/// </summary>
public class ItemInfo
{
    private string title;
    private int priority;
    private string description = "";
    private int sequence;
    private string code = "";
    private int rank;
    public string Title
    {
        get { return title; }
        set { title = value; }
    }

    public int Priority
    {
        get { return priority; }
        set { priority = value; }
    }

    public string Description
    {
        get { return description; }
        set { description = value; }
    }

    public string Code
    {
        get { return code; }
        set { code = value; }
    }

    public int Sequence
    {
        get { return sequence; }
        set { sequence = value; }
    }

    public int Rank
    {
        get { return rank; }
        set { rank = value; }
    }
}
