/// <summary>
/// Carries one copy-level result: the level ID, a win status and a reward string, which is empty by
/// default.
/// </summary>
public class HttpCopyLevelData
{
	public int levelID;
	public int winStatus;
	public string reward = string.Empty;

	public HttpCopyLevelData (int _levelID, int _winStatus, string _reward)
	{
		this.levelID = _levelID;
		this.winStatus = _winStatus;
		this.reward = _reward;
	}

	public HttpCopyLevelData ()
	{
	}
}
