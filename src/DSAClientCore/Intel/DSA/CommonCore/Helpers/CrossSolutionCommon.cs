/*
 * Static helpers shared across solutions: trademark symbol substitution, string reversal, logging
 * calls that fall back to the Windows event log, and an ordered list of hardware ID patterns. Each
 * SafeLog method writes through the global Logging only when it is a LoggingController reporting
 * IsActive; otherwise, or if that call throws, it writes the same text to the event log through
 * EventLogHelper. Exceptions from both paths are swallowed, so these logging methods never throw
 * to their callers.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using Intel.DSA.CommonCore.Controllers;
using static Intel.DSA.CommonCore.Global;

namespace Intel.DSA.CommonCore.Helpers
{
    public static class CrossSolutionCommon
    {
        public const int DIRECTORY_SIZE_LIMIT = 256;

        /// <summary>
        /// Replaces (R) and (TM) in the listed letter cases with ® and ™, so '(r)' and '(tM)' are
        /// covered too; other text is untouched and null returns null.
        /// </summary>
        public static string? FixSymbols(string? input)
        {
            return input?.Replace("(R)", "®").Replace("(r)", "®").Replace("(TM)", "™").Replace("(tm)", "™").Replace("(Tm)", "™").Replace("(tM)", "™");
        }

        /// <summary>
        /// Reverses the character order: 'abc' becomes 'cba'; null returns null.
        /// </summary>
        public static string? Reverse(string? text)
        {
            if (text == null)
            {
                return null;
            }

            char[] charArray = text.ToCharArray();
            Array.Reverse(charArray);
            return new string(charArray);
        }

        /// <summary>
        /// Swaps each adjacent pair of characters: 'ABCD' becomes 'BADC'. Null returns null; an odd
        /// length throws a plain Exception before any work, since the last character would have no
        /// partner.
        /// </summary>
        public static string? PairwiseReverse(string? text)
        {
            if (text == null)
            {
                return null;
            }

            if (text.Length % 2 != 0)
            {
                throw new Exception();
            }

            StringBuilder result = new StringBuilder();

            char[] charArray = text.ToCharArray();

            for (int i = 0; i < charArray.Length; i += 2)
            {
                result.Append(charArray[i+1]);
                result.Append(charArray[i]);
            }

            return result.ToString();
        }

        /// <summary>
        /// The caller's member name is filled in automatically at the call site and passed on to
        /// whichever log receives the entry.
        /// </summary>
        public static void SafeLogError(string message, Exception ex, Type type, [CallerMemberName] string callingMemberName = "")
        {
            try
            {
                // The type check as well as the null check means only the LoggingController
                // implementation is used; the return skips the event log once the trace succeeds.
                if (Logging != null && Logging is LoggingController && Logging.IsActive)
                {
                    Logging.TraceError(message, ex, type, callingMemberName);
                    return;
                }
            }
            catch
            {

            }

            try
            {
                // Message and exception text are joined as 'message: exception' because the event
                // log entry takes a single string.
                EventLogHelper.WriteErrorToEventLog($"{message}: {ex}", type, callingMemberName);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same fallback for an exception alone; the event log gets ex.ToString(), which includes
        /// the stack trace.
        /// </summary>
        public static void SafeLogError(Exception ex, Type type, [CallerMemberName] string callingMemberName = "")
        {
            try
            {
                if (Logging != null && Logging is LoggingController && Logging.IsActive)
                {
                    Logging.TraceError(ex, type, callingMemberName);
                    return;
                }
            }
            catch
            {

            }

            try
            {
                EventLogHelper.WriteErrorToEventLog(ex.ToString(), type, callingMemberName);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same fallback for a message alone, with no exception text.
        /// </summary>
        public static void SafeLogError(string message, Type type, [CallerMemberName] string callingMemberName = "")
        {
            try
            {
                if (Logging != null && Logging is LoggingController && Logging.IsActive)
                {
                    Logging.TraceError(message, type, callingMemberName);
                    return;
                }
            }
            catch
            {

            }

            try
            {
                EventLogHelper.WriteErrorToEventLog(message, type, callingMemberName);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Warning counterpart of the message-and-exception error overload, with the same joined
        /// text on the event log path.
        /// </summary>
        public static void SafeLogWarning(string message, Exception ex, Type type, [CallerMemberName] string callingMemberName = "")
        {
            try
            {
                if (Logging != null && Logging is LoggingController && Logging.IsActive)
                {
                    Logging.TraceWarning(message, ex, type, callingMemberName);
                    return;
                }
            }
            catch
            {

            }

            try
            {
                EventLogHelper.WriteWarningToEventLog($"{message}: {ex}", type, callingMemberName);
            }
            catch
            {
            }
        }

        public static void SafeLogWarning(string message, Type type, [CallerMemberName] string callingMemberName = "")
        {
            try
            {
                if (Logging != null && Logging is LoggingController && Logging.IsActive)
                {
                    Logging.TraceWarning(message, type, callingMemberName);
                    return;
                }
            }
            catch
            {

            }

            try
            {
                EventLogHelper.WriteWarningToEventLog(message, type, callingMemberName);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Information-level variant with the same order: active logger first, event log second.
        /// </summary>
        public static void SafeLogInfo(string message, Type type, [CallerMemberName] string callingMemberName = "")
        {
            try
            {
                if (Logging != null && Logging is LoggingController && Logging.IsActive)
                {
                    Logging.TraceInformation(message, type, callingMemberName);
                    return;
                }
            }
            catch
            {

            }

            try
            {
                EventLogHelper.WriteInfoToEventLog(message, type, callingMemberName);
            }
            catch
            {
            }
        }


        /// <summary>
        /// Patterns run from most to least specific within each family (VEN/DEV, VID/PID, then
        /// NTN). They are unanchored and case-insensitive, so an ID such as
        /// PCI\VEN_AAAA&amp;DEV_BBBB&amp;SUBSYS_CCCC matches the second and third patterns as
        /// substrings, and the first match found in list order is the longest form.
        /// </summary>
        public static readonly List<Regex> IncludedHardwareIdPatterns = new List<Regex>()
        {
        new Regex(@"VEN_[0-9a-zA-Z]+&DEV_[0-9a-zA-Z]+&SUBSYS_[0-9a-zA-Z]+&REV_[0-9a-zA-Z]+", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant),
        new Regex(@"VEN_[0-9a-zA-Z]+&DEV_[0-9a-zA-Z]+&SUBSYS_[0-9a-zA-Z]+", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant),
        new Regex(@"VEN_[0-9a-zA-Z]+&DEV_[0-9a-zA-Z]+", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant),
        new Regex(@"VID_[0-9a-zA-Z]+&PID_[0-9a-zA-Z]+&REV_[0-9a-zA-Z]+", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant),
        new Regex(@"VID_[0-9a-zA-Z]+&PID_[0-9a-zA-Z]+&SID_[0-9a-zA-Z]+", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant),
        new Regex(@"VID_[0-9a-zA-Z]+&PID_[0-9a-zA-Z]+&MI_[0-9a-zA-Z]+", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant),
        new Regex(@"VID_[0-9a-zA-Z]+&PID_[0-9a-zA-Z]+", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant),
        new Regex(@"NTN[0-9a-zA-Z]+", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant)
        };

    }
}
