/// <summary>
/// Data record for an update: two identifiers, eight-slot required and generated stat arrays, cost
/// and status flags.
/// </summary>
public class MMOUpdate
{
	public float basegameUID;
	public float UID;
	public float[] requiredstats = new float[8];
	public float[] generatedstats = new float[8];
	public float cost;
	public bool released;
	public bool indev;
	public int updatenumber;
}
