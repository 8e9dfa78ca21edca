/// <summary>
/// A data holder that has no fields and only a parameterless constructor.
/// </summary>
public class GameBuildData
{
	public GameBuildData()
	{
	}
}
