/*
 * Marks a method; it carries no data, so only its presence counts.
 */
namespace IxvoNo.Internal.CommandLine;

[AttributeUsage(AttributeTargets.Method)]
public sealed class ActionAttribute : Attribute
{
    public ActionAttribute()
    {
    }
}
