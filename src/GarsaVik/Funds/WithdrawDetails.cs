// Postal address of a withdrawal: saved details in the wallet reply and the address sent with a withdraw request.
using SimpleJSON;

namespace GarsaVik.Funds
{
    /// <summary>
    /// The same type is read from a reply by Parse and written into a request by ToJSON, using the
    /// same nine keys in both directions.
    /// </summary>
    public class WithdrawDetails
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string StreetAddress1 { get; set; }
        public string StreetAddress2 { get; set; }
        public string City { get; set; }
        public string Zip { get; set; }
        public string State { get; set; }
        public string Country { get; set; }
        public string Phone { get; set; }

        /// <summary>
        /// A null node gives null. All nine properties are then assigned through .Value with no
        /// presence check, unlike ToJSON, which skips nulls.
        /// </summary>
        public static WithdrawDetails Parse(JSONNode node)
        {
            if (node == null)
                return null;
            WithdrawDetails details = new WithdrawDetails();
            details.FirstName = node["firstName"].Value;
            details.LastName = node["lastName"].Value;
            details.StreetAddress1 = node["streetAddress1"].Value;
            details.StreetAddress2 = node["streetAddress2"].Value;
            details.City = node["city"].Value;
            details.Zip = node["zip"].Value;
            details.State = node["state"].Value;
            details.Country = node["country"].Value;
            details.Phone = node["phone"].Value;
            return details;
        }

        /// <summary>
        /// Fields left null are not sent.
        /// </summary>
        public JSONNode ToJSON()
        {
            JSONNode data = JSON.Parse("{}");
            Add(data, "firstName", FirstName);
            Add(data, "lastName", LastName);
            Add(data, "streetAddress1", StreetAddress1);
            Add(data, "streetAddress2", StreetAddress2);
            Add(data, "city", City);
            Add(data, "zip", Zip);
            Add(data, "state", State);
            Add(data, "country", Country);
            Add(data, "phone", Phone);
            return data;
        }

        /// <summary>
        /// Only null is skipped; an empty string is still sent. Setting a field to "" sends
        /// "key":"", while leaving it null omits the key.
        /// </summary>
        static void Add(JSONNode data, string key, string value)
        {
            if (value != null)
                data.Add(key, value);
        }
    }
}
