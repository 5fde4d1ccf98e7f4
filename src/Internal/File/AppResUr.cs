/*
 * Holds an app resource URI, accepted only when it is non-empty and of the app resource kind.
 */
namespace IxvoNo.Internal.File;


public partial class AppResUr : IUr
{
    public AppResUr(string absoluteUri)
    {
        Check.NotEmpty(absoluteUri);
        Check.Requires(absoluteUri.IsAppResUri(), absoluteUri);
        AbsoluteUri = absoluteUri;
    }

    public string AbsoluteUri { get; }
}
