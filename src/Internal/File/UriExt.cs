using IxvoNo.Internal.Extensions;

namespace IxvoNo.Internal.File;

/// <summary>
/// The URI schemes of the file store and tests on addresses. A rooted native path counts as a
/// file URI; any other address without a scheme is relative to the app data folder.
/// </summary>
public static class UriExt
{
    public const string UriSchemeAppData = "dorvafen-app-data";

    public const string UriSchemeAppAsset = "dorvafen-app-asset";

    public const string UriSchemeTmpAsset = "dorvafen-tmp-asset";

    public const string UriSchemeAppRes = "dorvafen-app-res";

    public static UriBuilder BuilderFrom(string absoluteUri) => new(new Uri(absoluteUri));

    public static bool IsAbsoluteUri(this string? uri) =>
        !string.IsNullOrEmpty(uri) && (Path.IsPathRooted(uri) || Uri.TryCreate(uri, UriKind.Absolute, out _));

    public static bool IsFileUri(this string? uri) =>
        !string.IsNullOrEmpty(uri) && (Path.IsPathRooted(uri) || uri.StartsWithNoCase(Uri.UriSchemeFile + ":"));

    public static bool IsAppDataUri(this string? uri) => HasScheme(uri, UriSchemeAppData);

    public static bool IsAppAssetUri(this string? uri) => HasScheme(uri, UriSchemeAppAsset);

    public static bool IsTmpAssetUri(this string? uri) => HasScheme(uri, UriSchemeTmpAsset);

    public static bool IsAppResUri(this string? uri) => HasScheme(uri, UriSchemeAppRes);

    private static bool HasScheme(string? uri, string scheme) => uri.StartsWithNoCase(scheme + ":");
}
