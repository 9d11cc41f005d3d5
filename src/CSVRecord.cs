/// <summary>
/// Base record holding an id. Its default ReadFromStream reads only the id and returns true.
/// </summary>
public class CSVRecord
{
    protected int id_;
    public CSVRecord()
    {
        id_ = 0;
    }

    public int id
    {
        get
        {
            return id_;
        }
    }

    public virtual bool ReadFromStream(BinaryStream bs)
    {
        id_ = bs.ReadInt32();
        return true;
    }
}
