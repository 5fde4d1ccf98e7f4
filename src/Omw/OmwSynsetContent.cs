/*
 * Holds one text of a synset in one language, with its attribute byte and sub id. It has value
 * equality over those four fields, so contents compare and hash by value.
 */
using System;

namespace IxvoNo.Omw
{
    public class OmwSynsetContent : IEquatable<OmwSynsetContent>
    {
        public string Content { get; set; } = string.Empty;

        public string LangCode { get; set; } = string.Empty;

        public byte Attribute { get; set; }

        public byte SubId { get; set; }
        
        public bool Equals(OmwSynsetContent? other)
        {
            if (ReferenceEquals(null, other))
                return false;

            if (ReferenceEquals(this, other))
                return true;

            return string.Equals(Content, other.Content) && string.Equals(LangCode, other.LangCode) &&
                   Attribute == other.Attribute && SubId == other.SubId;
        }

        /// <summary>
        /// Requires the exact same runtime type, so a subclass instance never equals a base
        /// instance.
        /// </summary>
        public override bool Equals(object? obj)
        {
            if (ReferenceEquals(null, obj))
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            if (obj.GetType() != GetType())
                return false;

            return this.Equals((OmwSynsetContent)obj);
        }

        public override int GetHashCode()
        {
            // unchecked lets the multiply by 397 wrap on overflow instead of throwing in a checked
            // build. Equal contents hash alike because the same four fields feed both Equals and
            // the hash.
            unchecked
            {
                var hashCode = Content.GetHashCode();
                hashCode = (hashCode * 397) ^ LangCode.GetHashCode();
                hashCode = (hashCode * 397) ^ Attribute.GetHashCode();
                hashCode = (hashCode * 397) ^ SubId.GetHashCode();
                return hashCode;
            }
        }

        public static bool operator ==(OmwSynsetContent? left, OmwSynsetContent? right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(OmwSynsetContent? left, OmwSynsetContent? right)
        {
            return !Equals(left, right);
        }
    }
}
