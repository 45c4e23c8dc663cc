// A small working replacement for the SmartFox client API: the requests the game sends (Sfs2X.Requests).
using System.Collections.Generic;
using System.Text.Json.Nodes;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Entities.Variables;

namespace Sfs2X.Requests
{
    public interface IRequest
    {
    }

    // Each request is one line of the plain protocol described in SmartFox.cs. Reply names the
    // message kind that answers it (null when none is awaited).
    public abstract class BaseRequest : IRequest
    {
        internal abstract string Reply { get; }
        internal abstract JsonObject ToMessage(SmartFox sfs);

        internal static JsonObject Msg(string kind)
        {
            JsonObject m = new JsonObject();
            m["t"] = kind;
            return m;
        }

        internal static JsonObject Params(ISFSObject p)
        {
            SFSObject o = p as SFSObject;
            return o != null ? o.ToJsonNode() : new JsonObject();
        }
    }

    public class LoginRequest : BaseRequest
    {
        private readonly string userName, password, zoneName;
        private readonly ISFSObject parameters;

        public LoginRequest(string userName, string password, string zoneName, ISFSObject parameters)
        {
            this.userName = userName;
            this.password = password;
            this.zoneName = zoneName;
            this.parameters = parameters;
        }

        internal override string Reply { get { return "login"; } }

        internal override JsonObject ToMessage(SmartFox sfs)
        {
            JsonObject m = Msg("login");
            m["user"] = userName;
            m["pass"] = password;
            m["zone"] = zoneName;
            m["params"] = Params(parameters);
            return m;
        }
    }

    public class LogoutRequest : BaseRequest
    {
        internal override string Reply { get { return "logout"; } }
        internal override JsonObject ToMessage(SmartFox sfs) { return Msg("logout"); }
    }

    public class ExtensionRequest : BaseRequest
    {
        private readonly string extCmd;
        private readonly ISFSObject parameters;

        public ExtensionRequest(string extCmd, ISFSObject parameters)
        {
            this.extCmd = extCmd;
            this.parameters = parameters;
        }

        internal override string Reply { get { return "ext"; } }

        internal override JsonObject ToMessage(SmartFox sfs)
        {
            JsonObject m = Msg("ext");
            m["cmd"] = extCmd;
            m["params"] = Params(parameters);
            return m;
        }
    }

    public class PublicMessageRequest : BaseRequest
    {
        private readonly string message;
        private readonly Room targetRoom;

        /// <summary>
        /// The parameters argument is dropped in this stub, so no extra data ever goes out with the
        /// message, unlike SmartFox, which delivers those parameters to the room along with the
        /// text.
        /// </summary>
        public PublicMessageRequest(string message, ISFSObject parameters, Room targetRoom)
        {
            this.message = message;
            this.targetRoom = targetRoom;
        }

        internal override string Reply { get { return "pubmsg"; } }

        internal override JsonObject ToMessage(SmartFox sfs)
        {
            Room room = targetRoom ?? sfs.LastJoinedRoom;
            JsonObject m = Msg("pubmsg");
            m["msg"] = message;
            m["room"] = room != null ? room.Id : -1;
            return m;
        }
    }

    public class PrivateMessageRequest : BaseRequest
    {
        private readonly string message;
        private readonly int recipientId;

        public PrivateMessageRequest(string message, int recipientId)
        {
            this.message = message;
            this.recipientId = recipientId;
        }

        internal override string Reply { get { return "privmsg"; } }

        internal override JsonObject ToMessage(SmartFox sfs)
        {
            JsonObject m = Msg("privmsg");
            m["msg"] = message;
            m["to"] = recipientId;
            return m;
        }
    }

    public class SetUserVariablesRequest : BaseRequest
    {
        private readonly List<UserVariable> userVariables;

        public SetUserVariablesRequest(List<UserVariable> userVariables)
        {
            this.userVariables = userVariables;
        }

        internal override string Reply { get { return "uvars"; } }

        internal override JsonObject ToMessage(SmartFox sfs)
        {
            JsonObject vars = new JsonObject();
            // Each variable is sent through GetStringValue, so in this stub a variable holding a
            // number or boolean goes out as null, unlike SmartFox, which sends user variables of
            // those types with their values.
            foreach (UserVariable v in userVariables) vars[v.Name] = v.GetStringValue();
            JsonObject m = Msg("uvars");
            m["vars"] = vars;
            return m;
        }
    }

    public class LeaveRoomRequest : BaseRequest
    {
        private readonly Room room;

        public LeaveRoomRequest(Room room)
        {
            this.room = room;
        }

        internal override string Reply { get { return "userExit"; } }

        internal override JsonObject ToMessage(SmartFox sfs)
        {
            Room r = room ?? sfs.LastJoinedRoom;
            JsonObject m = Msg("leave");
            m["room"] = r != null ? r.Id : -1;
            return m;
        }
    }
}
