// A small working replacement for the SmartFox client API: users, rooms and user variables (Sfs2X.Entities).
using System.Collections.Generic;
using Sfs2X.Entities.Variables;

namespace Sfs2X.Entities
{
    /// <summary>
    /// A class here, whereas in SmartFox User is an interface that SFSUser implements.
    /// </summary>
    public class User
    {
        private readonly Dictionary<string, UserVariable> variables = new Dictionary<string, UserVariable>();

        public int Id { get; private set; }
        public string Name { get; internal set; }

        public User(int id, string name)
        {
            Id = id;
            Name = name;
        }

        public UserVariable GetVariable(string name)
        {
            UserVariable v;
            return variables.TryGetValue(name, out v) ? v : null;
        }

        internal void SetVariable(UserVariable v)
        {
            if (v.Value == null) variables.Remove(v.Name); else variables[v.Name] = v;
        }

        public override string ToString() { return "[User: " + Name + ", Id: " + Id + "]"; }
    }

    /// <summary>
    /// Likewise a class, whereas SmartFox has Room as an interface implemented by SFSRoom.
    /// </summary>
    public class Room
    {
        public int Id { get; private set; }
        public string Name { get; private set; }

        public Room(int id, string name)
        {
            Id = id;
            Name = name;
        }

        public override string ToString() { return "[Room: " + Name + ", Id: " + Id + "]"; }
    }
}

namespace Sfs2X.Entities.Variables
{
    public interface UserVariable
    {
        string Name { get; }
        object Value { get; }
        string GetStringValue();
    }

    public class SFSUserVariable : UserVariable
    {
        public string Name { get; private set; }
        public object Value { get; private set; }

        public SFSUserVariable(string name, object val)
        {
            Name = name;
            Value = val;
        }

        public string GetStringValue() { return Value as string; }

        public override string ToString() { return "[UVar: " + Name + ", " + Value + "]"; }
    }
}
