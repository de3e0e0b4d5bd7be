/*
 * Holds the parts of a client user agent and derives its parenthesised comment from four of them.
 * Comment joins InvokedProgram, RequestInitiator, InstalledDsaVersion and InstallationId with "/"
 * in that order, leaving empty slots for null or empty parts.
 */
using System.Text;

namespace Intel.DSA.CommonCore.Models.Network
{
    public class UserAgent
    {
        public string ProgramName { get; set; }
        public string ProgramVersion { get; set; }
        public string InvokedProgram { get; set; }
        public string RequestInitiator { get; set; }
        public string InstalledDsaVersion { get; set; }
        public string InstallationId { get; set; }
        /// <summary>
        /// Three slashes are always appended, so slots keep their positions even when earlier parts
        /// are missing.
        /// </summary>
        public string Comment
        {
            get
            {
                StringBuilder comment = new StringBuilder();
                if (!string.IsNullOrEmpty(InvokedProgram))
                {
                    comment.Append(InvokedProgram);
                }

                comment.Append('/');
                if (!string.IsNullOrEmpty(RequestInitiator))
                {
                    comment.Append(RequestInitiator);
                }

                comment.Append('/');
                if (!string.IsNullOrEmpty(InstalledDsaVersion))
                {
                    comment.Append(InstalledDsaVersion);
                }

                comment.Append('/');
                if (!string.IsNullOrEmpty(InstallationId))
                {
                    comment.Append(InstallationId);
                }

                if (comment.Length == 0)
                {
                    return string.Empty;
                }

                // Only trailing slashes are trimmed. For example, only InvokedProgram "Tray" gives
                // "Tray///" and then "(Tray)", while only InstallationId "abc" gives "(///abc)".
                return "(" + comment.ToString().TrimEnd('/') + ")";
            }
        }
    }
}
