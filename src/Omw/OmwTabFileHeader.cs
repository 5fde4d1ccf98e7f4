/*
 * Holds the header fields of an OMW tab file: name, language code, URL and license.
 */
namespace IxvoNo.Omw
{
    public class OmwTabFileHeader
    {
        public string Name { get; set; }
        public string LangCode { get; set; }
        public string Url { get; set; }
        public string License { get; set; }
    }
}
