/*
 * Lookup result that holds a headword and an HTML fragment and is compared by value. The setters
 * are private, so values are set through the nested Builder.
 */
namespace IxvoNo.Lexicon;

public class HtmlResult : IEquatable<HtmlResult>
{
    /// <summary>
    /// Each access creates a new instance, so compare with == or IsEmpty, never by reference.
    /// </summary>
    public static HtmlResult Empty => new();

    public bool IsEmpty => Equals(Empty);

    public string HeadWord { get; private set; } = string.Empty;
    public string HtmlContent { get; private set; } = string.Empty;

    public bool Equals(HtmlResult? other)
    {
        if (other is null)
            return false;

        if (ReferenceEquals(this, other))
            return true;

        return string.Equals(HeadWord, other.HeadWord) && string.Equals(HtmlContent, other.HtmlContent);
    }

    public override bool Equals(object? obj)
    {
        if (obj is null)
            return false;

        if (ReferenceEquals(this, obj))
            return true;

        // Type.Equals 方法通过确定每个对象表示同一类型(即类、结构或枚举类型)的实例来测试相等性。 
        if (obj.GetType() != GetType())
            return false;

        return Equals((HtmlResult)obj);
    }

    public override int GetHashCode()
    {
        // Multiplying by 397 before the XOR means that swapping headword and content usually
        // changes the hash.
        return ((HeadWord?.GetHashCode() ?? 0) * 397) ^ (HtmlContent?.GetHashCode() ?? 0);
    }

    public static bool operator ==(HtmlResult left, HtmlResult right)
    {
        // The static object.Equals returns true for two nulls and false when one side is null;
        // otherwise it calls the overridden Equals.
        return Equals(left, right);
    }

    public static bool operator !=(HtmlResult left, HtmlResult right)
    {
        return !Equals(left, right);
    }

    public class Builder
    {
        public string HeadWord { get; set; } = string.Empty;
        public string HtmlContent { get; set; } = string.Empty;

        public HtmlResult Build()
        {
            return new HtmlResult()
            {
                HeadWord = HeadWord,
                HtmlContent = HtmlContent
            };
        }
    }
}
