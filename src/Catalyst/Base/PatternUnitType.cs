using MessagePack;

namespace IxvoNo.Catalyst.Base
{
    /// <summary>
    /// This enum is used to define the matching style for individual pattern units
    /// </summary>
    public enum PatternUnitType
    {
        /// <summary>
        /// This style is the normal matching style.  This means there is no
        /// wildcard character such as asterisk to make the pattern unit match multiple times
        /// </summary>
        Normal,

        /// <summary>
        /// This style indicates that the unit must match multiple times and will match as many instances
        /// as are found. Example unit: =dog* which would match if 0, 1 or n dogs were found
        /// </summary>
        WildCard,

        /// <summary>
        /// This style indicates that the unit, if in regex mode, is already a regex unit and ignores
        /// any extra wildcard characters in the name.  The .NET regex class quantifiers will be used to define match multiples
        /// </summary>
        Regex
    }
}
