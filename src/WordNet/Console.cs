/*
 * Replaces System.Console for code in this namespace, and every write method does nothing.
 */
using System;

namespace IxvoNo.WordNet;

    internal static class Console
    {
        public static void WriteLine()
        {
        }

        public static void WriteLine(string value)
        {
        }

        public static void Write(string value)
        {
        }
    }
