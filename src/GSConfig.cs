/// <summary>
/// Ids of the game services entries.
/// </summary>
public class GSConfig
{
	public const string LB_1 = "LB_1";
}
