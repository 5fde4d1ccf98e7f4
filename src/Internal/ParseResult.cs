/*
 * None is listed first, so it is the value 0 and the default.
 */
namespace IxvoNo.Internal;

internal enum ParseResult
{
    None,
    Success,
    Overflow,
    Invalid
}
