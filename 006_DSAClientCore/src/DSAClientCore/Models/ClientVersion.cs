/*
 * Latest client version string and release date read from JSON; valid only once the version string
 * is present.
 */
using System;

namespace DSAClientCore.Models
{
    public class ClientVersion
    {
        public string LatestClientVersion { get; set; } = null!;
        public DateTimeOffset LatestClientReleaseDate { get; set; }

        public bool IsValid()
        {
            return LatestClientVersion is not null;
        }
    }
}
