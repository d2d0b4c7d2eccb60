/// <summary>
/// A PR service the studio holds; it carries no data yet.
/// </summary>
[System.Serializable]
public class PRService
{
}
