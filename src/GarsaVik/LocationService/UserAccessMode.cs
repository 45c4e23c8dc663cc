/*
 * Holds a three-value access mode enum and string codes for two of the modes, REAL as RMG and
 * SOCIAL as SLG.
 */
using SimpleJSON;
using UnityEngine;
namespace GarsaVik.LocationService
{
    /// <summary>
    /// User access mode.
    /// </summary>
    public class UserAccessMode
    {

        [System.Serializable]
        public enum Mode
        {
            Real,
            Social,
            Fantasy
        }

        public const string REAL = "RMG";

        public const string SOCIAL = "SLG";
    }
}
