/*
 * Short string constants used as JSON field names and values in the records built by
 * DataCollectionNotifier, and as section names in DataCollectionManager.
 */
namespace DataCollection.Internal
{
	public class DataCollectionKeys
	{
		public const string ViewID = "vid";
		public const string ViewName = "vn";
		public const string TimeStamp = "ts";
		public const string DateStamp = "ds";
		public const string Actions = "actions";
		public const string Action = "action";
		public const string HTTPResponse = "HTTPResponse";
		public const string Type = "type";
		public const string URL = "url";
		public const string HTTPRequest = "HTTPRequest";
		public const string SFSRequest = "SFSRequest";
		public const string SFSResposne = "SFSResposne";
		public const string SessionId = "sesid";
		public const string UserName = "uname";
		public const string Email = "email";
		public const string ButtonId = "bid";
		public const string VariantId = "bv";
		/// <summary>
		/// Together with Actions and Datas, this names the section that LogViewSwitch writes a view
		/// under, chosen by the handler's type.
		/// </summary>
		public const string ClickCollection = "clicks";
		public const string ViewLogKey = "ViewActions";
		public const string ClickKey = "click";
		public const string Datas = "DataCollection";
		public const string Data = "data";
		public const string UDID = "UDID";
		public const string UUID_EXT = "UUID_EXT";
	}
}
