/*
 * Maps the attribute strings "lemma", "def" and "exe" to the one-byte codes 0, 1 and 2. Any other
 * string yields Invalid (255), including null or one that differs only in case.
 */
namespace IxvoNo.Omw
{
    public static class OmwItemAttribute
    {
        public static byte Invalid = 255;
        public static byte Lemma = 0x00;
        public static byte Defination = 0x01;
        public static byte Example = 0x02;

        public static byte FromString(string attributeString)
        {
            switch (attributeString)
            {
                case "lemma":
                    return Lemma;
                case "def":
                    return Defination;
                case "exe":
                    return Example;
                default:
                    return Invalid;
            }
        }
    }
}
