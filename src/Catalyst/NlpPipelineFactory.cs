namespace IxvoNo.Catalyst;

using IxvoNo.Catalyst.Base;
using IxvoNo.Catalyst.Models.Adapters;
using IxvoNo.Catalyst.Mosaik.Core;
using IxvoNo.Internal.File;
using Microsoft.Extensions.Logging;

/// <summary>
/// Evaluates model availability and returns the highest-tier pipeline possible,
/// downgrading automatically when a tier's assets are unavailable.
///
/// Resolution order: <c>Heavy</c> → <c>Medium</c> → <c>Light</c> → <c>UltraLight</c>.
///
/// The <b>Heavy</b> tier is supplied by the optional heavy provider passed to the
/// constructor.  When no Heavy provider is given the Heavy tier yields no pipeline
/// and the factory moves on to <b>Medium</b>.
/// </summary>
public class NlpPipelineFactory
{
    private static readonly ILogger Logger = ApplicationLogging.CreateLogger<NlpPipelineFactory>();

    private readonly IFileStore _fileStore;
    private readonly OpenNlpModelRegistry _registry;
    private readonly OpenNlpPipelineFactory _openNlpFactory;
    private readonly Func<Language, Pipeline>? _heavyProvider;

    public NlpPipelineFactory(IFileStore fileStore, OpenNlpModelRegistry registry)
        : this(fileStore, registry, heavyProvider: null)
    {
    }

    public NlpPipelineFactory(IFileStore fileStore, OpenNlpModelRegistry registry, Func<Language, Pipeline>? heavyProvider)
    {
        _fileStore = fileStore;
        _registry = registry;
        _openNlpFactory = new OpenNlpPipelineFactory(fileStore, registry);
        _heavyProvider = heavyProvider;
    }

    /// <summary>
    /// Creates a pipeline for <paramref name="language"/>, downgrading from
    /// <paramref name="preferredTier"/> when assets are unavailable.
    /// Resolution order: Heavy → Medium → Light → UltraLight.
    /// </summary>
    public Pipeline CreatePipeline(Language language, NlpTier preferredTier = NlpTier.Light)
    {
        // Downgrade: if the preferred tier isn't available, drop one level.
        for (var tier = preferredTier; tier >= NlpTier.UltraLight; tier--)
        {
            // The loop counts down, so tiers above the preferred one are never tried.
            var pipeline = TryCreateForTier(language, tier);
            if (pipeline != null)
            {
                // Logged only on a downgrade; a preferred tier that works stays quiet.
                if (tier != preferredTier)
                    Logger.LogInformation(
                        "Downgraded from {Preferred} to {Actual} for language {Language}",
                        preferredTier, tier, language);

                return pipeline;
            }
        }

        // Reached only when preferredTier is below UltraLight; otherwise the UltraLight step
        // always returns a pipeline first.
        return CreateUltraLight(language);
    }

    private Pipeline? TryCreateForTier(Language language, NlpTier tier) => tier switch
    {
        NlpTier.Heavy => TryCreateHeavy(language),
        NlpTier.Medium => TryCreateMedium(language),
        NlpTier.Light => TryCreateLight(language),
        NlpTier.UltraLight => CreateUltraLight(language),
        _ => null,
    };

    /// <summary>
    /// Without a provider this yields null, so Heavy drops to Medium.
    /// </summary>
    private Pipeline? TryCreateHeavy(Language language) =>
        _heavyProvider?.Invoke(language);

    private Pipeline? TryCreateMedium(Language language)
    {
        try
        {
            // Any exception, including a bad model file, just means Medium is unavailable; the
            // cause is not logged.
            return Pipeline.For(language, useTagger: true, useChunker: true);
        }
        catch
        {
            return null;
        }
    }

    private Pipeline? TryCreateLight(Language language)
    {
        // Checked first so a language with no registered OpenNLP models goes to UltraLight.
        if (!_registry.HasLanguage(language))
            return null;
        return _openNlpFactory.ForLanguage(language);
    }

    private static Pipeline CreateUltraLight(Language language) =>
        Pipeline.TokenizerFor(language);
}
