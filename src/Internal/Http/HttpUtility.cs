/*
 * Provides small HTTP helpers: a status-code range check, query-string parsing into key/value
 * pairs, and extension-based MIME lookup over MimeFileExtMapping.Table. Further helpers split a
 * MIME type and classify it by its main type. The classifiers build on GetMimeTypeType.
 */
using System.Web;


namespace IxvoNo.Internal.Http
{
    public static class HttpUtility
    {
        public static bool IsSuccessStatusCode(int statusCode)
        {
            return statusCode is >= 200 and <= 299;
        }

        public static IReadOnlyList<KeyValuePair<string, string>> ParseQueryString(string query)
        {
            if (string.IsNullOrEmpty(query))
            {
                return [];
            }

            // System.Web decodes percent escapes, and a repeated key yields one pair whose values
            // are joined with commas: "a=1&a=2" gives ("a", "1,2").
            var coll = System.Web.HttpUtility.ParseQueryString(query);
            return coll
                .AllKeys.Select(key => new KeyValuePair<string, string>(key!, coll[key]!))
                .ToList();
        }

        /// <summary>
        /// Matching compares the extension without its dot and ignores case, so "photo.JPG"
        /// matches the same entry as "photo.jpg".
        /// </summary>
        public static string GetMimeType(string filePath, string defaultMimeType = "text/plain")
        {
            if (string.IsNullOrEmpty(filePath))
            {
                return defaultMimeType;
            }

            var fileExt = Path.GetExtension(filePath);
            if (fileExt.Length is 0)
            {
                return defaultMimeType;
            }

            fileExt = fileExt[1..];

            // The first matching subtype wins, so an extension listed twice, such as "mp2" under
            // audio/mpeg and video/mpeg, maps to whichever entry the enumeration reaches first.
            foreach (var (mainType, subTypeTable) in MimeFileExtMapping.Table)
            {
                foreach (var (subType, extNames) in subTypeTable)
                {
                    if (extNames.Contains(fileExt, StringComparer.OrdinalIgnoreCase))
                    {
                        return $"{mainType}/{subType}";
                    }
                }
            }

            return defaultMimeType;
        }

        public static string GetMimeTypeType(string? mimeType)
        {
            if (mimeType is null)
            {
                return string.Empty;
            }

            return mimeType.Split('/')[0];
        }

        public static string GetMimeTypeSubType(string? mimeType)
        {
            if (mimeType is null)
            {
                return string.Empty;
            }

            // Parameters are not removed: "text/html; charset=utf-8" gives "html; charset=utf-8".
            var parts = mimeType.Split('/');

            if (parts.Length < 2)
            {
                return string.Empty;
            }

            return parts[1];
        }

        public static bool IsBinaryMimeType(string? mimeType)
        {
            var mainType = GetMimeTypeType(mimeType);
            // Every application type counts as binary, including "application/json";
            // "message/rfc822" is neither binary nor text.
            return mainType is "application" or "audio" or "video" or "image";
        }

        public static bool IsTextMimeType(string? mimeType)
        {
            return GetMimeTypeType(mimeType) is "text";
        }
    }
}
