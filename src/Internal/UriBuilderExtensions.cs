/*
 * Fluent UriBuilder setters that return the same builder for chaining. The file, app-data and
 * asset helpers set the scheme, clear the host, and pass the path through
 * PathExt.EnsurePathHasRoot. An empty or null path becomes "/".
 */
using System;
using IxvoNo.Internal.Extensions;
using IxvoNo.Internal.File;

namespace IxvoNo.Internal;

public static class UriBuilderExtensions
{
    public static UriBuilder FileUri(this UriBuilder ub, string path)
    {
        if (string.IsNullOrEmpty(path))
        {
            path = "/";
        }

        if (path.StartsWithNoCase(Uri.UriSchemeFile + ":"))
        {
            path = path.Substring(Uri.UriSchemeFile.Length + 1).TrimStart('/', '\\');
        }

        ub.Scheme = Uri.UriSchemeFile;
        ub.Host = string.Empty;
        ub.Path = PathExt.EnsurePathHasRoot(path);

        return ub;
    }

    public static UriBuilder AppDataUri(this UriBuilder ub, string path)
    {
        if (string.IsNullOrEmpty(path))
        {
            path = "/";
        }

        ub.Scheme = UriExt.UriSchemeAppData;
        ub.Host = string.Empty;
        ub.Path = PathExt.EnsurePathHasRoot(path);

        return ub;
    }

    public static UriBuilder AssetUri(this UriBuilder ub, string path)
    {
        if (string.IsNullOrEmpty(path))
        {
            path = "/";
        }

        ub.Scheme = UriExt.UriSchemeAppAsset;
        ub.Host = string.Empty;
        ub.Path = PathExt.EnsurePathHasRoot(path);

        return ub;
    }

    public static UriBuilder Scheme(this UriBuilder ub, string scheme)
    {
        ub.Scheme = Check.NotEmpty(scheme, nameof(scheme));
        return ub;
    }


    public static UriBuilder Host(this UriBuilder ub, string host)
    {
        ub.Host = Check.NotNull(host, nameof(host));
        return ub;
    }

    /// <summary>
    /// Unlike the scheme helpers, this keeps the path exactly as given, without ensuring a root.
    /// </summary>
    public static UriBuilder Path(this UriBuilder ub, string path)
    {
        if (string.IsNullOrEmpty(path))
        {
            path = "/";
        }

        ub.Path = path;
        return ub;
    }

    public static string AbsoluteUri(this UriBuilder ub)
    {
        // Reading Uri builds the URI from the current parts and throws UriFormatException if they
        // do not form a valid one.
        return ub.Uri.AbsoluteUri;
    }
}
