// Paging counters of a list reply (total, previous, items per page, next and current page), read from the reply's root.
using SimpleJSON;

public class Paging
{
	public int Tp { get; set; }
	public int Pp { get; set; }
	public int Ipp { get; set; }
	public int Np { get; set; }
	public int Cp { get; set; }

	public Paging()
	{
	}

	/// <summary>
	/// Null for null input; a missing counter reads as 0, so Np 0 means there is no next page.
	/// </summary>
	public static Paging JSONToPaging(string jsonData)
	{
		if (jsonData == null)
			return null;
		JSONNode node = JSONNode.Parse(jsonData);
		if (node == null)
			return null;
		Paging paging = new Paging();
		paging.Tp = node["tp"].AsInt;
		paging.Pp = node["pp"].AsInt;
		paging.Ipp = node["ipp"].AsInt;
		paging.Np = node["np"].AsInt;
		paging.Cp = node["cp"].AsInt;
		return paging;
	}
}
