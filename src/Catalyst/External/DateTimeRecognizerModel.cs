using MessagePack;
using IxvoNo.Catalyst.Interfaces;
using IxvoNo.Catalyst.Mosaik.Core;

namespace IxvoNo.Catalyst.External
{
    /// <summary>
    /// This class is a thin wrapper memory based model around Microsoft's Recognizer library
    /// </summary>
    [MessagePackObject(keyAsPropertyName: true)]
    public class DateTimeRecognizerModel : StorableObjectData<DateTimeRecognizerModel>
    {

    }
}
