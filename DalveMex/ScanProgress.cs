/*
 * Holds an offset, a limit and a LorririaStages value behind plain get and set methods; no value
 * is checked, so any int, including a negative one, is stored as given.
 */
using LORRIRIA;

internal sealed class ScanProgress
{
    private int offset;
    private int limit;
    private LorririaStages stage;
    
    public ScanProgress()
    {
    }

    public int GetOffset()
    {
        return this.offset;
    }

    public void SetOffset(int value)
    {
        this.offset = value;
    }

    public int GetLimit()
    {
        return this.limit;
    }

    public void SetLimit(int value)
    {
        this.limit = value;
    }

    public LorririaStages GetStage()
    {
        return this.stage;
    }

    public void SetStage(LorririaStages value)
    {
        this.stage = value;
    }
}
