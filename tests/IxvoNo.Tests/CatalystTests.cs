/*
 * Exercises Catalyst model storage and JSON serialization against a temporary disk folder. Each
 * test instance creates its own temp directory, points the process-wide Storage.Current at it, and
 * deletes it on dispose. Most tests store a model through ObjectStorage with a target, language,
 * version and tag, load it back, and compare fields, version numbers or raw file bytes.
 * Storage.Current is shared static state, so the class joins a collection that keeps it from
 * running beside other tests that set it. The remaining tests check that both JSON writer wrappers
 * emit identical text and that the UID128 converters round-trip and handle null and wrong token
 * kinds.
 */
using System.Collections.Concurrent;
using System.Text;
using IxvoNo.Catalyst.Base;
using IxvoNo.Catalyst.External;
using IxvoNo.Catalyst.Interfaces;
using IxvoNo.Catalyst.Models.Base;
using IxvoNo.Catalyst.Models.Embeddings;
using IxvoNo.Catalyst.Models.Embeddings.FastText;
using IxvoNo.Catalyst.Models.EntityRecognition;
using IxvoNo.Catalyst.Models.Special;
using IxvoNo.Catalyst.Models.TopicModeling;
using IxvoNo.Catalyst.Mosaik.Core;
using IxvoNo.Catalyst.UID;
using Xunit;

namespace IxvoNo.Tests;

/// <summary>
/// Tests that set <see cref="Storage.Current"/> share this collection, so they never run side by side.
/// </summary>
[CollectionDefinition("CatalystStorage")]
public class CatalystStorageCollection
{
}

/// <summary>
/// The constructor replaces Storage.Current, so this class must not run in parallel with the other
/// members of CatalystStorage.
/// </summary>
[Collection("CatalystStorage")]
public class CatalystTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for every test, so every test stores into its own empty
    /// directory and version numbering starts again from 0.
    /// </summary>
    private readonly string _dir = Directory.CreateTempSubdirectory("ixvono-catalyst-").FullName;
    /// <summary>
    /// The first test shows this target accepts version -1 and assigns versions automatically,
    /// unlike FixedTarget below.
    /// </summary>
    private readonly ModelsTarget _target = ModelsTarget.Instance;

    public CatalystTests()
    {
        // Every ObjectStorage call and the GetPath byte comparison resolve under this directory,
        // so it has to be set before any test body runs.
        Storage.Current = new DiskStorage(_dir);
    }

    public void Dispose()
    {
        // The recursive delete removes every version, tag and compressed copy the test wrote.
        Directory.Delete(_dir, true);
    }

    /// <summary>A target that refuses automatic versions.</summary>
    private sealed class FixedTarget : IStorageTarget
    {
        public string Name => "fixed";
        /// <summary>
        /// False makes ObjectStorage reject version -1 on both store and load, as
        /// AutoVersioning_RefusedByTarget_Throws expects.
        /// </summary>
        public bool AllowAutoVersioning => false;
        /// <summary>
        /// The path ignores version and tag, so every store through this target goes to the same
        /// place.
        /// </summary>
        public string GetPath(string basePath, Language language, string modelType, int version, string tag)
            => Path.Combine(basePath, Name, language.ToString(), modelType);
    }

    /// <summary>
    /// DocumentCount tells which store a load returned; the single Word_DF entry (key 0 → 3) checks
    /// that the dictionary survives the round trip.
    /// </summary>
    private static TFIDFModel Tfidf(int documentCount) => new() { DocumentCount = documentCount, Word_DF = new() { [0] = 3 } };

    [Fact]
    public async Task Store_NextVersionEachTime_LoadLatestOrGivenVersion()
    {
        // Version -1 asks for the next free version: in the empty folder the first store gets 0
        // and the second gets 1; the final false means uncompressed.
        Assert.Equal(0, await ObjectStorage.StoreAsync(_target, Tfidf(10), Language.English, -1, "", false));
        Assert.Equal(1, await ObjectStorage.StoreAsync(_target, Tfidf(11), Language.English, -1, "", false));

        // Loading with -1 picks the highest stored version, so it returns the second model
        // (DocumentCount 11) and reports version 1.
        var (latest, version) = await ObjectStorage.LoadAsync<TFIDFModel>(_target, Language.English, -1, "", false);
        Assert.Equal((11, 1), (latest.DocumentCount, version));
        // An explicit version 0 returns the first model, Word_DF entry included.
        var (first, _) = await ObjectStorage.LoadAsync<TFIDFModel>(_target, Language.English, 0, "", false);
        Assert.Equal(10, first.DocumentCount);
        Assert.Equal(3, first.Word_DF[0]);

        // A compressed store loads back.
        await ObjectStorage.StoreAsync(_target, Tfidf(12), Language.English, 0, "", true);
        // Version 0 is overwritten with a compressed copy, and loading with compressed true reads
        // it back with DocumentCount 12.
        Assert.Equal(12, (await ObjectStorage.LoadAsync<TFIDFModel>(_target, Language.English, 0, "", true)).Item1.DocumentCount);
    }

    /// <summary>
    /// Both the latest (-1) and an explicit version (3) fail, because only the tag "other" exists.
    /// </summary>
    [Theory]
    [InlineData(-1)]
    [InlineData(3)]
    public async Task Load_ModelNeverStored_ThrowsFileNotFound(int version)
    {
        // The folder is not empty, yet the load still fails, so lookup is per tag and a different
        // tag is never used as a fallback.
        await ObjectStorage.StoreAsync(_target, Tfidf(1), Language.English, 0, "other", false);
        await Assert.ThrowsAsync<FileNotFoundException>(() => ObjectStorage.LoadAsync<TFIDFModel>(_target, Language.English, version, "", false));
    }

    [Fact]
    public async Task AutoVersioning_RefusedByTarget_Throws()
    {
        var fixedTarget = new FixedTarget();
        // With automatic versions refused, storing with -1 throws InvalidOperationException.
        await Assert.ThrowsAsync<InvalidOperationException>(() => ObjectStorage.StoreAsync(fixedTarget, Tfidf(1), Language.English, -1, "", false));
        // An explicit version still stores normally.
        await ObjectStorage.StoreAsync(fixedTarget, Tfidf(1), Language.English, 0, "", false);
        // Loading the latest with -1 is refused too, even though version 0 now exists.
        await Assert.ThrowsAsync<InvalidOperationException>(() => ObjectStorage.LoadAsync<TFIDFModel>(fixedTarget, Language.English, -1, "", false));
    }

    [Fact]
    public async Task Document_RoundTripsThroughItsUnion()
    {
        // Positional TokenData arguments, matched by the check below: bounds [0, 4], tag, hash 11,
        // ignore-case hash 12, head -1, frequency 0.5, dependency type, replacement. Each has a
        // distinct value, so two swapped fields would fail the tuple comparison.
        var token = new TokenData([0, 4], PartOfSpeech.NOUN, 11, 12, -1, 0.5f, "nsubj", "hi");
        var entity = new EntityType("Person", (EntityTag)2, new() { ["k"] = "v" }, new UID128(3, 4));
        // The variable is typed as IDocument so storing and loading go through the interface type,
        // and the load still has to produce a concrete Document.
        IDocument doc = new Document(Language.English, "Hello world", [[token]], [[0, 10]], new() { ["m"] = "n" },
            new UID128(1, 2), ["greeting"], new() { [0] = [entity] }, new() { [1] = new() { ["t"] = "u" } });

        await ObjectStorage.StoreAsync(_target, doc, Language.English, 0, "", false);
        var (loaded, _) = await ObjectStorage.LoadAsync<IDocument>(_target, Language.English, 0, "", false);

        // IsType demands exactly Document, not a subclass.
        var back = Assert.IsType<Document>(loaded);
        Assert.Equal(("Hello world", Language.English, new UID128(1, 2)), (back.Value, back.Language, back.UID));
        var t = back.TokensData.Single().Single();
        Assert.Equal(new[] { 0, 4 }, t.Bounds);
        Assert.Equal((PartOfSpeech.NOUN, 11, 12, -1, 0.5f, "nsubj", "hi"),
            (t.Tag, t.Hash, t.IgnoreCaseHash, t.Head, t.Frequency, t.DependencyType, t.Replacement));
        Assert.Equal(new[] { 0, 10 }, back.SpanBounds.Single());
        // EntityData is keyed by token index 0 as built above; the entity's metadata and TargetUID
        // must survive as well.
        var e = back.EntityData[0].Single();
        Assert.Equal(("Person", (EntityTag)2, "v", new UID128(3, 4)), (e.Type, e.Tag, e.Metadata["k"], e.TargetUID));
        // Document metadata, labels and per-token metadata (keyed by token 1) all come back.
        Assert.Equal(("n", "greeting", "u"), (back.Metadata["m"], back.Labels.Single(), back.TokenMetadata[1]["t"]));
    }

    /// <summary>
    /// Gives every settable scalar property a value other than its default.
    /// </summary>
    private static T Filled<T>(T model)
    {
        // Only public properties with a setter are visited; read-only properties keep whatever the
        // constructor or initializer gave them.
        foreach (var p in model.GetType().GetProperties().Where(p => p.CanWrite))
        {
            var type = p.PropertyType;
            // Each chosen value differs from the default: bool true, string the property's own
            // name, a fixed UTC DateTime, enum member 2, and for a primitive 7 plus the name's
            // length converted to that type, so a property named Count gets 12.
            object value = type == typeof(bool) ? true
                : type == typeof(string) ? p.Name
                : type == typeof(DateTime) ? new DateTime(2024, 5, 6, 7, 8, 9, DateTimeKind.Utc)
                : type.IsEnum ? Enum.ToObject(type, 2)
                : type.IsPrimitive ? Convert.ChangeType(7 + p.Name.Length, type) : null;
            // Other types, such as collections and nested objects, fall through to null and are
            // skipped, so the values set in the initializers remain.
            if (value != null) p.SetValue(model, value);
        }
        return model;
    }

    [Fact]
    public async Task Models_RoundTripThroughTheStorableUnion()
    {
        // One Entry is shared by the FastText and StarSpace models; the cast of 1 picks a
        // non-default EntryType.
        var entry = new Entry("word", 42, (EntryType)1, PartOfSpeech.VERB, Language.Spanish);
        // The unit is filled and then given a filled LeftSide, so a nested unit is serialized too.
        var unit = Filled(new PatternUnit { Type = PatternUnitType.Regex, POS = [PartOfSpeech.ADJ], Set = ["a"], ValidChars = ['x'] });
        unit.LeftSide = Filled(new PatternUnit());
        // Each element is a different StorableObjectData subclass. Filled leaves collections
        // alone, so every collection is given one or two entries here.
        StorableObjectData[] models =
        [
            Filled(new LDAModel { LDA_Data = [[new(1, 2)], [new(3, 4)]], Vocabulary = new() { [1] = "a" }, StopWords = [5u] }),
            Filled(new FastTextData
            {
                Entries = new() { [0] = entry }, Labels = new() { [1] = entry }, EntryHashToIndex = new() { [9u] = 0 },
                LabelHashToIndex = new() { [8u] = 1 }, SubwordHashToIndex = new() { [7u] = 2 },
                TrainingHistory = new() { History = [Filled(new TrainingUpdate())], ElapsedTime = TimeSpan.FromSeconds(3) },
            }),
            Filled(new StarSpaceModel { Entries = new() { [0] = entry }, EntryHashToIndex = new() { [9u] = 0 } }),
            Filled(new AveragePerceptronEntityRecognizerModel
            {
                Weights = new() { [1] = [0.5f, 1.5f] }, Tags = ["B-X"], EntityTypes = ["X"], TagHashes = [4],
                Gazeteers = [[6]], TagTagHashes = [[1, 2]], IndexToEntityTag = new() { [0] = (EntityTag)1 },
                IndexToEntityType = new() { [0] = "X" },
            }),
            Filled(new SpotterModel { Hashes = [1ul], MultiGramHashes = [[2ul]], TokenizerExceptions = new() { [3] = new TokenizationException(["a", "b"]) } }),
            Filled(new PatternSpotterModel { Patterns = [new MatchingPattern([[unit]], "p")] }),
            Filled(new LinkedSpotterModel { Hashes = new() { [1ul] = new UID128(5, 6) }, MultiGramHashes = [[2ul]], TokenizerExceptionsSet = [3] }),
            Filled(new NeuralyzerModel { UncaptureTags = ["u"], AddPatternPerEntityType = new() { ["X"] = new MatchingPattern([[unit]], "q") } }),
            Filled(new AveragePerceptronDependencyParserModel { Weights = new() { [1] = [2f] }, Action2Index = new() { ["s"] = 1 }, Index2Label = new() { [1] = "l" } }),
            new PipelineData { Processes = [new StoredObjectInfo("Tokenizer", Language.English, 3, "t")] },
            new DateTimeRecognizerModel(),
        ];

        foreach (var model in models)
        {
            // Storing what was loaded must give the same bytes, so every stored member read back.
            var tag = model.GetType().Name;
            // The type name is used as the tag, giving every model its own path; version 0 holds
            // the original.
            await ObjectStorage.StoreAsync(_target, model, Language.English, 0, tag, false);
            // The load asks for the base type, so the union has to restore the concrete subclass,
            // which the next line checks.
            var (loaded, _) = await ObjectStorage.LoadAsync<StorableObjectData>(_target, Language.English, 0, tag, false);
            Assert.IsType(model.GetType(), loaded);
            // The loaded copy is stored as version 1 so the two serializations can be compared.
            await ObjectStorage.StoreAsync(_target, loaded, Language.English, 1, tag, false);
            // Byte-for-byte equality shows that no stored member was lost or changed on the round
            // trip; GetPath with compressed false finds both uncompressed files.
            Assert.Equal(File.ReadAllBytes(Storage.Current.GetPath(_target, Language.English, nameof(StorableObjectData), 0, tag, false)),
                File.ReadAllBytes(Storage.Current.GetPath(_target, Language.English, nameof(StorableObjectData), 1, tag, false)));
        }
    }

    [Fact]
    public async Task Union_TypeWithoutTag_StoresAsNull()
    {
        // Going by the test name, AveragePerceptronModel has no tag in the union, so it is stored
        // as null through the base type and loads back as null instead of throwing.
        await ObjectStorage.StoreAsync<StorableObjectData>(_target, new AveragePerceptronModel(), Language.English, 0, "", false);
        var (loaded, _) = await ObjectStorage.LoadAsync<StorableObjectData>(_target, Language.English, 0, "", false);
        Assert.Null(loaded);
    }

    /// <summary>
    /// Both writer kinds run the same call sequence and must produce the same text.
    /// </summary>
    public static TheoryData<string> Writers => new() { "newtonsoft", "utf8" };

    [Theory]
    [MemberData(nameof(Writers))]
    public void JsonWriter_WritesTheSameJson(string kind)
    {
        using var stream = new MemoryStream();
        // The Newtonsoft writer writes through this StreamWriter into the same MemoryStream that
        // the UTF-8 writer writes to directly.
        var text = new StreamWriter(stream);
        IJsonWriter writer = kind == "utf8"
            ? new UTF8JsonWriter(new System.Text.Json.Utf8JsonWriter(stream))
            : new NewtonsoftJsonWriter(new Newtonsoft.Json.JsonTextWriter(text));
        writer.WriteStartObject();
        writer.WriteString("name", "x");
        writer.WriteNumber("n".AsSpan(), 3);
        writer.WriteBoolean("ok", true);
        writer.WriteNull("none".AsSpan());
        // A UID128 is written as 32 lowercase hex digits, its two 64-bit halves in order, so (1,
        // 2) gives fifteen zeros and 1, then fifteen zeros and 2.
        writer.WriteString("uid", new UID128(1, 2));
        // UID64(255) gives 16 hex digits ending in ff.
        writer.WriteString("id64", new UID64(255));
        writer.WriteStartArray("list");
        writer.WriteNumberValue(1.5);
        writer.WriteStringValue(new UID128(0, 10));
        writer.WriteEndArray();
        writer.WriteEndObject();
        // Flush moves buffered output from either writer into the stream before it is read.
        writer.Flush();

        // The expected text uses single quotes, which are swapped for double quotes before
        // comparing; both writers must produce compact output with no whitespace.
        var expected = "{'name':'x','n':3,'ok':true,'none':null,'uid':'00000000000000010000000000000002',"
            + "'id64':'00000000000000ff','list':[1.5,'0000000000000000000000000000000a']}";
        Assert.Equal(expected.Replace('\'', '"'), Encoding.UTF8.GetString(stream.ToArray()));
    }

    [Fact]
    public void UID128_RoundTripsThroughItsConverters()
    {
        // The two halves differ so the text shows that the first constructor argument comes first.
        var uid = new UID128(0x0123456789abcdef, 0xfedcba9876543210);
        var text = "\"0123456789abcdeffedcba9876543210\"";

        Assert.Equal(text, Newtonsoft.Json.JsonConvert.SerializeObject(uid, new UID128Converter()));
        Assert.Equal(uid, Newtonsoft.Json.JsonConvert.DeserializeObject<UID128>(text, new UID128Converter()));

        // UID128Converter2 is the System.Text.Json counterpart and must give the same quoted hex
        // string.
        var options = new System.Text.Json.JsonSerializerOptions { Converters = { new UID128Converter2() } };
        Assert.Equal(text, System.Text.Json.JsonSerializer.Serialize(uid, options));
        Assert.Equal(uid, System.Text.Json.JsonSerializer.Deserialize<UID128>(text, options));

        // The TypeConverter round-trips through string; null context and culture arguments are
        // accepted.
        var converter = new UID128TypeConverter();
        Assert.True(converter.CanConvertFrom(null, typeof(string)));
        Assert.Equal(uid, converter.ConvertFrom(null, null, converter.ConvertTo(null, null, uid, typeof(string))));
    }

    [Fact]
    public void UID128Converters_NullAndWrongKinds()
    {
        // The Newtonsoft converter returns default for both a JSON null and a number.
        Assert.Equal(default, Newtonsoft.Json.JsonConvert.DeserializeObject<UID128>("null", new UID128Converter()));
        Assert.Equal(default, Newtonsoft.Json.JsonConvert.DeserializeObject<UID128>("5", new UID128Converter()));
        var options = new System.Text.Json.JsonSerializerOptions { Converters = { new UID128Converter2() } };
        // The System.Text.Json converter returns default for null but rejects a number, which the
        // test expects as a JsonException with an InvalidOperationException inside.
        Assert.Equal(default, System.Text.Json.JsonSerializer.Deserialize<UID128>("null", options));
        var e = Assert.Throws<System.Text.Json.JsonException>(() => System.Text.Json.JsonSerializer.Deserialize<UID128>("5", options));
        Assert.IsType<InvalidOperationException>(e.InnerException);
        var converter = new UID128TypeConverter();
        // From a non-string source the TypeConverter returns default rather than throwing, but
        // converting to int throws ArgumentException.
        Assert.Equal(default(UID128), converter.ConvertFrom(null, null, 5));
        Assert.Throws<ArgumentException>(() => converter.ConvertTo(null, null, new UID128(1, 1), typeof(int)));
    }
}
