// A small working replacement for the SmartFox client API: events (Sfs2X.Core).
using System.Collections;

namespace Sfs2X.Core
{
    public delegate void EventListenerDelegate(BaseEvent evt);

    public class BaseEvent
    {
        public string Type { get; set; }
        public IDictionary Params { get; set; }

        public BaseEvent(string type) : this(type, null) { }

        public BaseEvent(string type, IDictionary args)
        {
            Type = type;
            Params = args ?? new Hashtable();
        }

        public override string ToString() { return "BaseEvent " + Type; }
    }

    public class SFSEvent : BaseEvent
    {
        public const string CONNECTION = "connection";
        public const string CONNECTION_LOST = "connectionLost";
        public const string LOGIN = "login";
        public const string LOGIN_ERROR = "loginError";
        public const string LOGOUT = "logout";
        public const string ROOM_JOIN = "roomJoin";
        public const string USER_ENTER_ROOM = "userEnterRoom";
        public const string USER_EXIT_ROOM = "userExitRoom";
        public const string PUBLIC_MESSAGE = "publicMessage";
        public const string PRIVATE_MESSAGE = "privateMessage";
        public const string USER_VARIABLES_UPDATE = "userVariablesUpdate";
        public const string EXTENSION_RESPONSE = "extensionResponse";

        public SFSEvent(string type) : base(type) { }
        public SFSEvent(string type, IDictionary args) : base(type, args) { }
    }
}
