namespace Library
{
	/// <summary>
	/// Gives the interface texts by their IDS_ keys.
	/// </summary>
	public interface ITextProvider
	{
		string get(string id);
	}
}
