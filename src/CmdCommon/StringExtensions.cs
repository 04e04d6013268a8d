/*
 * Extension methods that check and convert option text for the commands. The commands treat a null
 * string as an absent option and an empty one as an option given without a value, so most Is
 * methods decide validity and the matching To method converts text that passed. Checks cover
 * booleans, integers, points, times, file paths, installed printers, IPv4 addresses and host
 * names, and the host check queries DNS.
 */
using System;
using System.Linq;
using System.IO;
using System.Drawing;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Drawing.Printing;

namespace CmdCommon
{
    public static class StringExtensions
    {
        /*
		 * String型に対する拡張メソッド
		 */

        #region Null or Empty
        /// <summary>
        /// 指定したstring型がnullであるかを判定する。
        /// </summary>
        /// <param name="str">判定対象<see cref="string"/>。</param>
        /// <returns>指定した対象文字がnullの場合、<see cref="true"/>を返しそれ以外は<see cref="false"/>を返す。</returns>
        /// <remarks>厳密な長さ0の文字列<see cref="string.Empty"/>とは判定しない。</remarks>
        public static bool IsNull(this string str) => (str == null);

        /// <summary>
        /// 指定したstring型が長さ0の文字列であるかを判定する
        /// </summary>
        /// <param name="str">判定対象<see cref="string"/>。</param>
        /// <returns>指定した対象文字が<see cref="string.Empty" />の場合、<see cref="true"/>を返しそれ以外は<see cref="false"/>を返す。</returns>
        public static bool IsEmpty(this string str) => (str == string.Empty);

        /// <summary>
        /// 指定したstring型がnullもしくは空であるかを判定する。
        /// </summary>
        /// <param name="str">判定対象<see cref="string"/>。</param>
        /// <returns>指定した対象文字が<see cref="string.Empty" />か、もしくはnullの場合、<see cref="true"/>を返しそれ以外は<see cref="false"/>を返す。</returns>
        public static bool IsNullOrEmpty(this string str) => (str == null || str == string.Empty);

        /// <summary>
        /// 指定したstring型はnullでないことを判定する。
        /// </summary>
        /// <param name="str">判定対象<see cref="string"/>。</param>
        /// <returns>指定した対象文字列がnullでない場合は<see cref="true"/>を返し、それ以外は<see cref="false"/>を返す。</returns>
        public static bool IsExist(this string str) => (str != null);
        #endregion

        /// <summary>
        /// 指定したstring型がBool型に変換できるかどうかを判定する
        /// </summary>
        /// <param name="str">判定対象<see cref="string"/>。</param>
        /// <returns>指定した対象文字がBool型と判定された場合<see cref="true"/>を返し、Integer型として認識されない場合は<see cref="false"/>を返す。</returns>
        public static bool IsBoolean(this string str)
        {
            // Null and empty both count as valid, so an absent or valueless switch passes; the
            // listed words match case-sensitively, so "Yes" fails.
            if (str.IsNull()) return true;
            return str.BelongTo("1", "0", "yes", "no", "true", "false", string.Empty);
        }

        /// <summary>
        /// 指定したstring型をBool型に変換する
        /// </summary>
        /// <param name="str">判定対象<see cref="string"/>。</param>
        /// <returns>指定した対象文字がBool型に変換された値を返す。Bool型に変換できない場合は<see cref="false"/>。</returns>
        public static bool ToBoolean(this string str)
        {
            if (str.IsNull()) return false;
            // Empty counts as true, so a switch given without a value turns on; null, "0", "no",
            // "false" and any other text give false.
            return str.BelongTo("1", "yes", "true", string.Empty);
        }

        /// <summary>
        /// 指定したstring型がInt型に変換できるかどうかを判定する
        /// </summary>
        /// <param name="str">判定対象<see cref="string"/>。</param>
        /// <returns>指定した対象文字がInt型に変換できると判定された場合<see cref="true"/>を返し、Integer型として認識されない場合は<see cref="false"/>を返す。</returns>
        public static bool IsInteger(this string str)
        {
            if (str.IsNullOrEmpty()) return false;
            // int.TryParse allows a sign and surrounding spaces within the Int32 range, so "-5"
            // passes and "2147483648" fails; null and empty are rejected first.
            return int.TryParse(str, out _);
        }

        /// <summary>
        /// 指定したstring型がInt型に変換できるかどうかを判定する
        /// 指定した桁数に対し±の符号も数えた桁数の変化を見る
        /// </summary>
        /// <param name="str">判定対象<see cref="string"/>。</param>
        /// <returns>指定した対象文字がInt型に変換できると判定された場合<see cref="true"/>を返し、Integer型として認識されない場合は<see cref="false"/>を返す。</returns>
        public static bool IsInteger(this string str, int digit)
        {
            if (!str.IsInteger()) return false;
            // The digit count is the string length with the sign included: with 8, "00120080" and
            // "-1234567" pass while "120080" fails.
            return str.Length == digit;
        }

        /// <summary>
        /// 指定したstring型がInt型に変換できるかどうかを判定する
        /// </summary>
        /// <param name="str">判定対象<see cref="string"/>。</param>
        /// <param name="min">判定範囲の下限。inclusive範囲。</param>
        /// <param name="max">判定範囲の上限。inclusive範囲。</param>
        /// <returns>指定した対象文字がInt型に変換できかつ範囲に合致すると判定された場合<see cref="true"/>を返し、それ以外は<see cref="false"/>を返す。</returns>
        public static bool IsIntegerInRange(this string str, int min, int max)
        {
            if (!str.IsInteger()) return false;
            // Convert.ToInt32 cannot throw here, because IsInteger has already accepted the text.
            var tmpInt = Convert.ToInt32(str);
            return (min <= tmpInt && tmpInt <= max);
        }

        /// <summary>
        /// 指定したstring型をInt型に変換する
        /// </summary>
        /// <param name="str">判定対象<see cref="string"/>。</param>
        /// <returns>指定した対象文字がInt型に変換された値を返す。Int型に変換できない場合は0。</returns>
        public static int ToInteger(this string str)
        {
            if (str.IsNullOrEmpty()) return 0;
            // Only null or empty yields 0; text that is not a number makes Int32.Parse throw, so
            // callers check with IsInteger first.
            return Int32.Parse(str);
        }

        /// <summary>
        /// 指定したstring型をInt型に変換する
        /// </summary>
        /// <param name="str">判定対象<see cref="string"/>。</param>
        /// <param name="pos">数値として解析する文字列の開始位置</param>
        /// <param name="length">数値として解析する文字列の長さ</param>
        /// <returns>指定した対象文字がInt型に変換された値を返す。Int型に変換できない場合は0。</returns>
        public static int ToInteger(this string str, int pos, int length)
        {
            if (str.IsNullOrEmpty()) return 0;
            // An out-of-range slice yields 0 instead of throwing: "1234" read at position 2 for
            // length 4 needs six characters and gives 0, while position 0 with length 2 gives 12.
            if (pos < 0 || length <= 0 || str.Length < pos + length) return 0;
            return ToInteger(str.Substring(pos, length));
        }

        /// <summary>
        /// 指定したstring型がPointかどうかを判定する
        /// </summary>
        /// <param name="str">判定対象<see cref="string"/>。</param>
        /// <returns>指定した対象文字がPoint型と判定された場合<see cref="true"/>を返し、それ以外は<see cref="false"/>を返す。</returns>
        public static bool IsPoint(this string str)
            => str.ToPoint().HasValue;

        /// <summary>
        /// 指定したstring型をPointに変換する
        /// </summary>
        /// <param name="str">判定対象<see cref="string"/>。</param>
        /// <returns>指定した対象文字がPoint型に変換された値を返す。 Point型に変換できない場合はnull。</returns>
        public static Point? ToPoint(this string str)
        {
            // Exactly two comma-separated ints are required: "10,20" gives (10,20), while "1,2,3"
            // or "1,a" gives null, which makes IsPoint false.
            var strs = str.Split(',');
            if (strs.Length != 2) return null;
            if (int.TryParse(strs[0], out var x) && int.TryParse(strs[1], out var y))
            {
                return new Point(x, y);
            }
            return null;
        }

        /// <summary>
        /// 指定したstring型が時刻文字列かどうかを判定する
        /// </summary>
        /// <param name="str">判定対象<see cref="string"/>。</param>
        /// <returns>指定した対象文字が時刻文字列と判定された場合<see cref="true"/>を返し、それ以外は<see cref="false"/>を返す。</returns>
        public static bool IsTime(this string str)
        {
            if (str.IsNullOrEmpty()) return false;
            // Day and month may have one or two digits and the year four, and a time part H:m:s is
            // optional; the invariant culture fixes the slash and colon separators.
            var fmts = new[] { "d/M/yyyy", "d/M/yyyy H:m:s" };
            return DateTime.TryParseExact(str, fmts, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out _);
        }

        public static long ToUnixTime(this string str)
        {
            if (str.IsNullOrEmpty()) return 0;
            // The text must be one that IsTime accepts, or ParseExact throws. The parsed time is
            // taken as local and converted to UTC before the Unix epoch is subtracted, so the same
            // text gives different seconds in different time zones, and the cast cuts off
            // fractions.
            var time0 = new DateTime(1970, 1, 1, 0, 0, 0, 0);
            var fmts = new[] { "d/M/yyyy", "d/M/yyyy H:m:s" };
            var time = DateTime.ParseExact(str, fmts, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces);
            return (long)(time.ToUniversalTime() - time0).TotalSeconds;
        }

        public static long ToGTTime(this string str)
        {
            if (str.IsNullOrEmpty()) return 0;
            // Works like ToUnixTime but counts from the base in time0; PickLog passes these
            // seconds to GTApi.PickLog, and null or empty text gives 0.
            var time0 = new DateTime(2000, 1, 1, 0, 0, 0, 0);
            var fmts = new[] { "d/M/yyyy", "d/M/yyyy H:m:s" };
            var time = DateTime.ParseExact(str, fmts, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces);
            return (long)(time.ToUniversalTime() - time0).TotalSeconds;
        }

        /// <summary>
        /// 指定したstring型が時ファイルの存在であるかを判定する
        /// </summary>
        /// <param name="str">判定対象<see cref="string"/>。</param>
        /// <returns>指定した対象がnull以外の場合「ファイルの存在有無を判定した値」を返し、それ以外は<see cref="false"/>を返す。</returns>
        public static bool IsFileExist(this string str)
        {
            if (str.IsNullOrEmpty()) return false;
            // File.Exists is false for directories and for paths it cannot check.
            return File.Exists(str);
        }

        /// <summary>
        /// Path.GetExtension keeps the dot and BelongTo matches case-sensitively, so pass
        /// extensions such as ".png"; "A.PNG" does not match ".png".
        /// </summary>
        public static bool IsFileExist(this string str, params string[] ary)
            => str.IsFileExist() && Path.GetExtension(str).BelongTo(ary);

        /// <summary>
        /// 指定したstring型が<see cref="Path.GetFullPath"/>でパース可能かどうかを判定する。
        /// </summary>
        /// <param name="str">判定対象<see cref="string"/>。</param>
        /// <returns>指定した対象文字がFilePath型と判定された場合<see cref="true"/>を返し、それ以外は<see cref="false"/>を返す。</returns>
        public static bool IsFilePath(this string str) => (str.ToFilePath() != null);

        /// <summary>
        /// Unlike IsFileExist, the file need not exist; only ToFilePath's result and the extension
        /// are checked, which suits output files.
        /// </summary>
        public static bool IsFilePath(this string str, params string[] ary)
            => str.IsFilePath() && Path.GetExtension(str).BelongTo(ary);

        public static string ToFilePath(this string str)
        {
            // Relative paths are resolved against the current directory, so "out.csv" becomes a
            // full path; anything GetFullPath throws on gives null.
            if (str.IsNullOrEmpty()) return null;
            try
            {
                return Path.GetFullPath(str);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Null fails both tests, so an absent option is rejected; callers test IsExist before
        /// calling this.
        /// </summary>
        public static bool IsEmptyOrFilePath(this string str) => (str.IsEmpty() || str.IsFilePath());

        public static string ToEmptyOrFilePath(this string str)
        {
            // Null goes on to ToFilePath and comes back null, so absent, empty and a path stay
            // three separate results.
            if (str.IsEmpty())
            {
                return string.Empty;
            }
            return str.ToFilePath();
        }

        public static bool IsPrinter(this string str)
        {
            if (str.IsNullOrEmpty()) return false;
            // The name must equal an installed printer's name exactly, case included, and the list
            // is read again on each call.
            return str.BelongTo(PrinterSettings.InstalledPrinters.OfType<string>().ToArray());
        }

        public static bool IsIPAddress(this string str)
        {
            if (str.IsNullOrEmpty()) return false;
            if (!IPAddress.TryParse(str, out IPAddress address)) return false;
            // IPv6 text parses but is rejected by the address family check.
            return address.AddressFamily == AddressFamily.InterNetwork;
        }

        public static bool IsHostName(this string str)
        {
            if (str.IsNullOrEmpty()) return false;
            // Each call queries DNS and may block. Lookup errors are swallowed, and a name that
            // resolves only to IPv6 addresses also gives false.
            try
            {
                foreach (var ip in Dns.GetHostEntry(str).AddressList)
                {
                    if (ip.AddressFamily == AddressFamily.InterNetwork)
                    {
                        return true;
                    }
                }
            }
            catch { }
            return false;
        }

        public static string ToIPAddress(this string str)
        {
            if (str.IsNullOrEmpty()) return null;
            try
            {
                // Returns the first IPv4 address in the order DNS gives; a failed lookup or an
                // IPv6-only host gives null.
                foreach (var ip in Dns.GetHostEntry(str).AddressList)
                {
                    if (ip.AddressFamily == AddressFamily.InterNetwork)
                    {
                        return ip.ToString();
                    }
                }
            }
            catch { }
            return null;
        }
    }
}
