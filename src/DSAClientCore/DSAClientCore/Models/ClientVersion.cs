/*
 * IsValid accepts any non-null LatestClientVersion, including an empty string, and ignores the
 * release date.
 */
using System;

namespace DSAClientCore.Models
{
    public class ClientVersion
    {
        public string LatestClientVersion { get; set; }
        public DateTimeOffset LatestClientReleaseDate { get; set; }

        public bool IsValid()
        {
            return LatestClientVersion != null;
        }
    }
}
