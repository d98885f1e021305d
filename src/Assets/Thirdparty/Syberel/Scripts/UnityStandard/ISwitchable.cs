/// <summary>
/// Something that can be switched on and off, as LaserAmbient is.
/// </summary>
public interface ISwitchable
{
	void TurnOn();
	void TurnOff();
}
