namespace IxvoNo.Text;

public interface ILangDetectorFactory
{
    /// <summary>
    /// A detector using the language profiles in <paramref name="dataDir"/>.
    /// </summary>
    ILangDetector CreateLanguageDetector(string dataDir);
}
