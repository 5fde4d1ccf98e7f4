/*
 * Parses a streamed JSON object of string keys and string values one character at a time. All
 * progress lives in fields, so a chunk may end anywhere, even inside an escape sequence. Feed
 * pushes each character through ProcessChar, a state machine over the object's structure, which
 * hands quoted characters to ProcessStringChar for unescaping. Listeners get OnPartialValue
 * whenever the current value grows and OnPairComplete when its closing quote arrives. Characters
 * the current state does not expect, such as whitespace, are skipped. Reset must run before the
 * instance is reused for another reply.
 */
namespace IxvoNo.Translation;

/// <summary>
/// Incremental JSON parser for partial translation preview.
/// Feed it streaming chunks from the AI; it emits complete key-value pairs
/// and the current partial value as the AI is still generating.
/// </summary>
public sealed class PreviewParser
{
    private enum State
    {
        ExpectOpenBrace,
        ExpectKeyOrEnd,
        InKey,
        ExpectColon,
        ExpectValue,
        InValue,
        ExpectCommaOrEnd,
    }

    /// <summary>
    /// The field starts as ExpectOpenBrace, the enum's default value, so a freshly constructed
    /// parser needs no Reset.
    /// </summary>
    private State _state;
    private readonly List<char> _keyBuffer = [];
    private readonly List<char> _valueBuffer = [];
    private bool _escape;
    private int _unicodeRemaining;
    private int _unicodeAccum;
    /// <summary>
    /// Holds a decoded high surrogate until its low half arrives, so a partial preview never ends
    /// in half a pair. The value '\0' means nothing is pending.
    /// </summary>
    private char _highSurrogate;
    private string _currentKey = "";

    public event Action<string, string>? OnPairComplete;
    public event Action<string, string>? OnPartialValue;

    public void Feed(string chunk)
    {
        foreach (var ch in chunk)
            ProcessChar(ch);
    }

    public void Reset()
    {
        _state = State.ExpectOpenBrace;
        _keyBuffer.Clear();
        _valueBuffer.Clear();
        _escape = false;
        _unicodeRemaining = 0;
        _unicodeAccum = 0;
        _highSurrogate = '\0';
        _currentKey = "";
    }

    private void ProcessChar(char ch)
    {
        switch (_state)
        {
            case State.ExpectOpenBrace:
                if (ch == '{') _state = State.ExpectKeyOrEnd;
                break;

            case State.ExpectKeyOrEnd:
                if (ch == '"') { _keyBuffer.Clear(); _state = State.InKey; }
                else if (ch == '}') _state = State.ExpectOpenBrace;
                break;

            case State.InKey:
                if (ProcessStringChar(ch, _keyBuffer, true))
                {
                    // The key is kept so that both events can report which entry the value belongs
                    // to.
                    _currentKey = new string(_keyBuffer.ToArray());
                    _state = State.ExpectColon;
                }
                break;

            case State.ExpectColon:
                if (ch == ':') _state = State.ExpectValue;
                break;

            case State.ExpectValue:
                // Only string values are recognized. The value buffer is cleared here so each pair
                // starts empty.
                if (ch == '"') { _valueBuffer.Clear(); _state = State.InValue; }
                break;

            case State.InValue:
                if (ProcessStringChar(ch, _valueBuffer, false))
                {
                    var val = new string(_valueBuffer.ToArray());
                    OnPairComplete?.Invoke(_currentKey, val);
                    _state = State.ExpectCommaOrEnd;
                }
                break;

            case State.ExpectCommaOrEnd:
                if (ch == ',') _state = State.ExpectKeyOrEnd;
                else if (ch == '}') _state = State.ExpectOpenBrace;
                break;
        }
    }

    /// <summary>
    /// Processes a single char inside a JSON string. Returns true when the string is complete.
    /// Emits OnPartialValue for each valid character appended to the value buffer.
    /// </summary>
    private bool ProcessStringChar(char ch, List<char> buffer, bool isKey)
    {
        if (_unicodeRemaining > 0)
        {
            _unicodeAccum = (_unicodeAccum << 4) | HexVal(ch);
            _unicodeRemaining--;
            if (_unicodeRemaining == 0)
            {
                var c = (char)_unicodeAccum;
                if (char.IsHighSurrogate(c))
                    _highSurrogate = c;
                else if (char.IsLowSurrogate(c) && _highSurrogate != '\0')
                {
                    buffer.Add(_highSurrogate);
                    buffer.Add(c);
                    _highSurrogate = '\0';
                    EmitPartialIfValue(buffer, isKey);
                }
                else
                {
                    // A pending high surrogate that is not followed by a low one is written out
                    // first, so it is not lost.
                    if (_highSurrogate != '\0')
                    {
                        buffer.Add(_highSurrogate);
                        _highSurrogate = '\0';
                    }
                    buffer.Add(c);
                    EmitPartialIfValue(buffer, isKey);
                }
            }
            return false;
        }

        if (_escape)
        {
            _escape = false;
            switch (ch)
            {
                case '"': buffer.Add('"'); break;
                case '\\': buffer.Add('\\'); break;
                case '/': buffer.Add('/'); break;
                case 'n': buffer.Add('\n'); break;
                case 'r': buffer.Add('\r'); break;
                case 't': buffer.Add('\t'); break;
                case 'b': buffer.Add('\b'); break;
                case 'f': buffer.Add('\f'); break;
                case 'u':
                    _unicodeRemaining = 4;
                    _unicodeAccum = 0;
                    return false;
                // An unrecognized escape keeps the character after the backslash as it is.
                default:
                    buffer.Add(ch);
                    break;
            }
            EmitPartialIfValue(buffer, isKey);
            return false;
        }

        if (ch == '\\')
        {
            _escape = true;
            return false;
        }

        if (ch == '"')
        {
            // A high surrogate still pending when the string closes is written out before the
            // string completes.
            if (_highSurrogate != '\0')
            {
                buffer.Add(_highSurrogate);
                _highSurrogate = '\0';
            }
            return true;
        }

        buffer.Add(ch);
        EmitPartialIfValue(buffer, isKey);
        return false;
    }

    private void EmitPartialIfValue(List<char> buffer, bool isKey)
    {
        // Keys never raise OnPartialValue. Each event carries the whole value decoded so far, not
        // just the newest character.
        if (!isKey && _state == State.InValue)
            OnPartialValue?.Invoke(_currentKey, new string(buffer.ToArray()));
    }

    /// <summary>
    /// A non-hex character counts as zero instead of ending the escape.
    /// </summary>
    private static int HexVal(char ch) => ch switch
    {
        >= '0' and <= '9' => ch - '0',
        >= 'a' and <= 'f' => ch - 'a' + 10,
        >= 'A' and <= 'F' => ch - 'A' + 10,
        _ => 0,
    };
}
