using IxvoNo.Common;

namespace IxvoNo.Common
{
    /// <summary>
    /// Provides a language-aware factory for creating <see cref="IWordMorph"/> instances.
    /// </summary>
    public interface IWordMorphFactory
    {
        /// <summary>
        /// Creates a new <see cref="IWordMorph"/> instance configured for the specified language.
        /// </summary>
        /// <param name="lang">The language code used to locate the appropriate morphological dictionaries.</param>
        /// <returns>A new <see cref="IWordMorph"/> instance for the specified language.</returns>
        IWordMorph Create(string lang);
    }
}
