// Country entry of the withdraw/add funds country picker, keys "cc" (code) and "cn" (name).
using SimpleJSON;

namespace GarsaVik.Funds
{
    public class Countries
    {
        public string CountryCode { get; set; }
        public string CountryName { get; set; }

        public static Countries Parse(JSONNode node)
        {
            if (node == null)
                return null;
            Countries country = new Countries();
            country.CountryCode = node["cc"].Value;
            country.CountryName = node["cn"].Value;
            return country;
        }
    }
}
