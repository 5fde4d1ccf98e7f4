/*
 * Creator<T> is an internal, parameterless delegate that returns a T.
 */
#nullable enable

namespace IxvoNo.Internal;

internal delegate T Creator<T>();
