/// <summary>
/// Holds an objective id that is fixed at construction and read through getId.
/// </summary>
public class Objective {
    private string _id;

    public Objective(string id)
    {
        _id = id;
    }

    public string getId()
    {
        return _id;
    }
}
