/*
 * Holds the table that maps file extensions to MIME types, arranged as main type, then subtype,
 * then the extensions that select it. HttpUtility.GetMimeType walks it in order. It compares an
 * extension without its dot against each array, ignoring case, and returns "main/sub" for the
 * first hit. The six main types are application, audio, image, message, text and video. Each
 * lookup scans the arrays linearly, and an extension absent from all of them makes GetMimeType
 * return its default.
 */
using System.Collections.Frozen;


namespace IxvoNo.Internal.Http
{
    /// <summary>
    /// Has no state apart from Table, which is built once by its static initializer and exposed
    /// through read-only dictionary interfaces.
    /// </summary>
    public static class MimeFileExtMapping
    {
        /// <summary>
        /// Entries are lowercase and have no leading dot, which matches how GetMimeType strips the
        /// dot and compares case-insensitively; "song.MP3" reaches "mp3" and yields "audio/mpeg".
        /// Some extensions occur under more than one subtype: "mid" and "rmi" under audio/midi and
        /// audio/mid, and "mp2" under audio/mpeg and video/mpeg, so their result depends on
        /// enumeration order. Adding a new extension under only one subtype keeps its result
        /// unambiguous. Main type names feed IsBinaryMimeType and IsTextMimeType, so message types
        /// count as neither.
        /// </summary>
        public static readonly IReadOnlyDictionary
            <string, IReadOnlyDictionary<string, string[]>> Table = new Dictionary
                <string, IReadOnlyDictionary<string, string[]>>()
            {
                {
                    "application", new Dictionary<string, string[]>()
                    {
                        { "ecmascript", ["es", "ecma"] },
                        { "javascript", ["js"] },
                        { "ogg", ["ogx"] },
                        { "pdf", ["pdf"] },
                        { "postscript", ["ps", "ai", "eps", "epsi", "epsf", "eps2", "eps3"] },
                        { "rdf+xml", ["rdf"] },
                        { "smil", ["smi", "smil"] },
                        { "xhtml+xml", ["xhtml", "xht"] },
                        { "xml", ["xml", "xsl", "xsd", "opf", "ncx"] },
                        { "zip", ["zip"] },
                        { "x-httpd-eruby", ["rhtml"] },
                        { "x-latex", ["latex"] },
                        { "x-maker", ["frm", "maker", "frame", "fm", "fb", "book", "fbdoc"] },
                        { "x-object", ["o"] },
                        { "x-shockwave-flash", ["swf", "swfl"] },
                        { "x-silverlight", ["scr"] },
                        { "epub+zip", ["epub"] },
                        { "font-tdpfr", ["pfr"] },
                        { "inkml+xml", ["ink", "inkml"] },
                        { "json", ["json"] },
                        { "jsonml+json", ["jsonml"] },
                        { "mathml+xml", ["mathml"] },
                        { "metalink+xml", ["metalink"] },
                        { "mp4", ["mp4s"] },
                        { "omdoc+xml", ["omdoc"] },
                        { "oxps", ["oxps"] },
                        { "vnd.amazon.ebook", ["azw"] },
                        { "widget", ["wgt"] },
                        { "x-dtbook+xml", ["dtb"] },
                        { "x-dtbresource+xml", ["res"] },
                        { "x-font-bdf", ["bdf"] },
                        { "x-font-ghostscript", ["gsf"] },
                        { "x-font-linux-psf", ["psf"] },
                        { "x-font-otf", ["otf"] },
                        { "x-font-pcf", ["pcf"] },
                        { "x-font-snf", ["snf"] },
                        { "x-font-ttf", ["ttf", "ttc"] },
                        { "x-font-type1", ["pfa", "pfb", "pfm", "afm"] },
                        { "x-font-woff", ["woff", "woff2"] },
                        { "x-mobipocket-ebook", ["prc", "mobi"] },
                        { "x-mspublisher", ["pub"] },
                        { "x-nzb", ["nzb"] },
                        { "x-tgif", ["obj"] },
                        { "xaml+xml", ["xaml"] },
                        { "xml-dtd", ["dtd"] },
                        { "xproc+xml", ["xpl"] },
                        { "xslt+xml", ["xslt"] },
                        { "internet-property-stream", ["acx"] },
                        { "x-compress", ["z"] },
                        { "x-compressed", ["tgz"] },
                        { "x-gzip", ["gz"] }
                        
                    }
                },
                {
                    "audio", new Dictionary<string, string[]>()
                    {
                        { "flac", new[] { "flac" } },
                        { "midi", new[] { "mid", "midi", "kar", "rmi" } },
                        { "mpeg", new[] { "mpga", "mpega", "mp2", "mp3", "m4a", "mp2a", "m2a", "m3a" } },
                        { "mpegurl", new[] { "m3u" } },
                        { "ogg", new[] { "oga", "ogg", "spx" } },
                        { "x-aiff", new[] { "aif", "aiff", "aifc" } },
                        { "x-ms-wma", new[] { "wma" } },
                        { "x-wav", new[] { "wav" } },
                        { "adpcm", new[] { "adp" } },
                        { "mp4", new[] { "mp4a" } },
                        { "webm", new[] { "weba" } },
                        { "x-aac", new[] { "aac" } },
                        { "x-caf", new[] { "caf" } },
                        { "x-matroska", new[] { "mka" } },
                        { "x-pn-realaudio-plugin", new[] { "rmp" } },
                        { "xm", new[] { "xm" } },
                        { "mid", new[] { "mid", "rmi" } }
                    }
                },
                {
                    "image", new Dictionary<string, string[]>()
                    {
                        { "gif", new[] { "gif" } },
                        { "ief", new[] { "ief" } },
                        { "jpeg", new[] { "jpeg", "jpg", "jpe" } },
                        { "pcx", new[] { "pcx" } },
                        { "png", new[] { "png" } },
                        { "svg+xml", new[] { "svg", "svgz" } },
                        { "tiff", new[] { "tiff", "tif" } },
                        { "x-icon", new[] { "ico" } },
                        { "bmp", new[] { "bmp" } },
                        { "webp", new[] { "webp" } },
                        { "x-pict", new[] { "pic", "pct" } },
                        { "x-tga", new[] { "tga" } },
                        { "cis-cod", new[] { "cod" } }
                    }
                },
                {
                    "message", new Dictionary<string, string[]>()
                    {
                        {
                            "rfc822",
                            new[] { "eml", "mime", "mht", "mhtml", "nws" }
                        }
                    }
                },
                {
                    "text", new Dictionary<string, string[]>()
                    {
                        { "cache-manifest", ["manifest", "appcache"] },
                        { "calendar", ["ics", "icz", "ifb"] },
                        { "css", ["css"] },
                        { "csv", ["csv"] },
                        { "h323", ["323"] },
                        { "html", ["html", "htm", "shtml", "stm"] },
                        { "iuls", ["uls"] },
                        { "mathml", ["mml"] },
                        { "plain", ["txt", "text", "brf", "conf", "def", "list", "log", "in", "bas"] },
                        { "richtext", ["rtx"] },
                        { "tab-separated-values", ["tsv"] },
                        { "x-bibtex", ["bib"] },
                        { "x-dsrc", ["d"] },
                        { "x-diff", ["diff", "patch"] },
                        { "x-haskell", ["hs"] },
                        { "x-java", ["java"] },
                        { "x-literate-haskell", ["lhs"] },
                        { "x-moc", ["moc"] },
                        { "x-pascal", ["p", "pas"] },
                        { "x-pcs-gcd", ["gcd"] },
                        { "x-perl", ["pl", "pm"] },
                        { "x-python", ["py"] },
                        { "x-scala", ["scala"] },
                        { "x-setext", ["etx"] },
                        { "x-tcl", ["tcl", "tk"] },
                        { "x-tex", ["tex", "ltx", "sty", "cls"] },
                        { "x-vcard", ["vcf"] },
                        { "sgml", [
                            "sgml",
                            "sgm"
                        ] },
                        { "x-c", ["c", "cc", "cxx", "cpp", "h", "hh", "dic"] },
                        { "x-fortran", ["f", "for", "f77", "f90"] },
                        { "x-opml", ["opml"] },
                        { "x-nfo", ["nfo"] },
                        { "x-sfv", ["sfv"] },
                        { "x-uuencode", ["uu"] },
                        { "webviewhtml", ["htt"] }
                    }
                },
                {
                    "video", new Dictionary<string, string[]>()
                    {
                        { "mpeg", new[] { "mpeg", "mpg", "mpe", "m1v", "m2v", "mp2", "mpa", "mpv2" } },
                        { "mp4", new[] { "mp4", "mp4v", "mpg4" } },
                        { "quicktime", new[] { "qt", "mov" } },
                        { "ogg", new[] { "ogv" } },
                        { "vnd.mpegurl", new[] { "mxu", "m4u" } },
                        { "x-flv", new[] { "flv" } },
                        { "x-la-asf", new[] { "lsf", "lsx" } },
                        { "x-mng", new[] { "mng" } },
                        { "x-ms-asf", new[] { "asf", "asx", "asr" } },
                        { "x-ms-wm", new[] { "wm" } },
                        { "x-ms-wmv", new[] { "wmv" } },
                        { "x-ms-wmx", new[] { "wmx" } },
                        { "x-ms-wvx", new[] { "wvx" } },
                        { "x-msvideo", new[] { "avi" } },
                        { "x-sgi-movie", new[] { "movie" } },
                        { "x-matroska", new[] { "mpv", "mkv", "mk3d", "mks" } },
                        { "3gpp2", new[] { "3g2" } },
                        { "h261", new[] { "h261" } },
                        { "h263", new[] { "h263" } },
                        { "h264", new[] { "h264" } },
                        { "jpeg", new[] { "jpgv" } },
                        { "jpm", new[] { "jpm", "jpgm" } },
                        { "mj2", new[] { "mj2", "mjp2" } },
                        { "vnd.ms-playready.media.pyv", new[] { "pyv" } },
                        { "vnd.uvvu.mp4", new[] { "uvu", "uvvu" } },
                        { "vnd.vivo", new[] { "viv" } },
                        { "webm", new[] { "webm" } },
                        { "x-f4v", new[] { "f4v" } },
                        { "x-m4v", new[] { "m4v" } },
                        { "x-ms-vob", new[] { "vob" } },
                        { "x-smv", new[] { "smv" } }
                    }
                }
            };
    }
}
