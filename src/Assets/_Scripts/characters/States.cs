/// <summary>
/// Holds one current state string, empty at the start, and compares it by exact match.
/// </summary>
public class States
{
	protected string _state = "";

	public void setState(string state)
	{
		_state = state;
	}

	public bool isState(string state)
	{
		return _state == state;
	}
}
