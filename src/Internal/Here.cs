/*
 * Holds a call site (member, file path, line) and either formats it as "member@path:line" or
 * attaches it to Serilog's LogContext around a logging callback. With hashPath set, the directory
 * part of the path is replaced by eight hex digits of ComputeEventHash, and the separator and file
 * name are kept. ToString and AttachHere each repeat the same path rewrite, so a change to one
 * must be copied to the other.
 */
using System;
using IxvoNo.Internal.Extensions;
using Serilog.Context;

namespace IxvoNo.Internal
{
    public struct Here
    {
        public Here(string memberName, string filePath, int lineNumber)
        {
            MemberName = Check.NotEmpty(memberName, nameof(memberName));
            FilePath = Check.NotEmpty(filePath, nameof(filePath));
            LineNumber = lineNumber;
        }

        public string MemberName { get; }

        public string FilePath { get; }

        public int LineNumber { get; }


        public override string ToString()
        {
            return ToString(hashPath: false);
        }

        public string ToString(bool hashPath)
        {
            string filePath;
            if (hashPath)
            {
                // Example: "C:\src\Foo.cs" gives slashIndex 6, separator "\", directory "C:\src"
                // and file name "Foo.cs". With no separator at all, the directory and separator
                // are empty and the whole path is kept as the file name.
                var slashIndex = FilePath.LastIndexOfAny(new[] { '\\', '/' });
                var separatorChar = slashIndex >= 0 ? FilePath.Substring(slashIndex, 1) : string.Empty;
                var filePathWithoutFileName = slashIndex >= 0 ? FilePath.Substring(0, slashIndex) : string.Empty;
                // A trailing separator leaves the file-name part empty rather than indexing past
                // the end.
                var filePathPartAfterSlashAndBackslash = slashIndex == FilePath.Length - 1 ? string.Empty : slashIndex >= 0 ? FilePath.Substring(slashIndex + 1) : FilePath;
                // "x8" yields exactly eight lowercase hex digits, zero-padded.
                filePath = ComputeEventHash(filePathWithoutFileName).ToString("x8") + separatorChar + filePathPartAfterSlashAndBackslash;
            }
            else
            {
                filePath = FilePath;
            }

            return $"{MemberName}@{filePath}:{LineNumber}";
        }

        public static void AttachHere(Here? hereOrNull, bool hashPath, Action logAction)
        {
            AttachHere(hereOrNull, hashPath, (string)null, logAction);
        }

        public static void AttachHere(Here? hereOrNull, bool hashPath, Type contextType, Action logAction)
        {
            AttachHere(hereOrNull, hashPath, contextType?.Name, logAction);
        }

        public static void AttachHere(Here? hereOrNull, bool hashPath, string contextTypeName, Action logAction)
        {
            // A null call site, or one IsDefault reports as default, runs the action with no
            // properties pushed.
            if (hereOrNull == null || hereOrNull.Value.IsDefault())
            {
                logAction();
                return;
            }

            var here = hereOrNull.Value;

            string filePath;
            if (hashPath)
            {
                var slashIndex = here.FilePath.LastIndexOfAny(new[] { '\\', '/' });
                var separatorChar = slashIndex >= 0 ? here.FilePath.Substring(slashIndex, 1) : string.Empty;
                var filePathWithoutFileName = slashIndex >= 0 ? here.FilePath.Substring(0, slashIndex) : string.Empty;
                var filePathPartAfterSlashAndBackslash = slashIndex == here.FilePath.Length - 1 ? string.Empty : slashIndex >= 0 ? here.FilePath.Substring(slashIndex + 1) : here.FilePath;
                filePath = ComputeEventHash(filePathWithoutFileName).ToString("x8") + separatorChar + filePathPartAfterSlashAndBackslash;
            }
            else
            {
                filePath = here.FilePath;
            }

            // The pushed properties exist only while the using blocks are open. Only events logged
            // inside logAction carry "fp", "mn" and, when a name is given, "ns".
            using (LogContext.PushProperty("fp", $"{filePath}:line {here.LineNumber}"))
            using (LogContext.PushProperty("mn", here.MemberName))
            {
                // The Type overload passes null for a null type, so "ns" is then omitted.
                if (contextTypeName != null)
                {
                    using (LogContext.PushProperty("ns", contextTypeName))
                    {
                        logAction();
                    }
                }
                else
                {
                    logAction();
                }
            }
        }

        /// <summary>
        /// This is Jenkins' one-at-a-time hash over UTF-16 code units, relying on uint wraparound.
        /// For "a" (97), the per-character step gives 97 + 97·1024 = 99425 (0x18461), then 0x18461
        /// ^ 0x611 = 0x18270.
        /// </summary>
        public static uint ComputeEventHash(string messageTemplate)
        {
            if (messageTemplate == null) throw new ArgumentNullException(nameof(messageTemplate));
            uint num = 0U;
            for (int index = 0; index < messageTemplate.Length; ++index)
            {
                uint num2 = num + (uint)messageTemplate[index];
                uint num3 = num2 + (num2 << 10);
                num = num3 ^ num3 >> 6;
            }
            uint num4 = num + (num << 3);
            uint num5 = num4 ^ num4 >> 11;
            return num5 + (num5 << 15);
        }
    }
}
