/*
 * Membership tests for strings and bytes; string matching is exact and case-sensitive.
 */
using System;

namespace CmdCommon
{
    public static class ValueExtensions
    {
        public static bool BelongTo(this string value, params string[] array) => Array.IndexOf(array, value) >= 0;
        public static bool BelongTo(this byte value, params byte[] array) => Array.IndexOf(array, value) >= 0;
    }
}
