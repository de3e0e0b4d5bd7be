/*
 * Builds two zip packages in memory for each case and hands both to
 * PayloadUpdateController.GetPayloadUpdate, with "A" as the cached payload's id. The cached
 * package holds payload "A" with three data files. The downloaded one has a meta.json naming its
 * payload, its "from" payload and a SHA-1 of the new file texts. Meta serializes that metadata,
 * and MakeZip writes it as the first entry, meta.json, followed by the files. Read pulls a file
 * back out of the returned package through ZipController, so its text can be compared.
 */
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using DiffMatchPatch;
using DSAClientCore.Controllers;
using DSAClientCore.Controllers.Configuration;
using DSAClientCore.Models;
using Xunit;

namespace DSA.Tests.Configuration
{
    /// <summary>
    /// A downloaded configuration data package against the cached one (payload "A", three files):
    /// a package of its own (no "from" payload) replaces it, a patch from "A" (files whole or as
    /// diff-match-patch <c>.diff</c>) is applied to it and must give the listed files with the
    /// listed hash, the same payload is no update, and a patch from another payload or with
    /// another hash is invalid.
    /// </summary>
    public class PayloadUpdateControllerTests
    {
        private const string SoftwareConfigurations = "software-configurations.json";
        private const string OperatingSystems = "operating-systems.json";
        private const string OemSupportContactInfo = "oem-support-contact-info.json";

        /// <summary>
        /// Between old and new, only Version changes in the software configurations, which keeps
        /// the diff small, while the operating systems gain a second entry and travel whole.
        /// </summary>
        private const string OldSoftwareConfigurations = "[{\"Id\":101,\"Name\":\"Graphics Driver\",\"Version\":\"31.0.101.4502\"}]";
        private const string NewSoftwareConfigurations = "[{\"Id\":101,\"Name\":\"Graphics Driver\",\"Version\":\"31.0.101.5333\"}]";
        private const string OldOperatingSystems = "[{\"DsaId\":\"w10x64\",\"Name\":\"Windows 10 64-bit\"}]";
        private const string NewOperatingSystems = "[{\"DsaId\":\"w10x64\",\"Name\":\"Windows 10 64-bit\"},{\"DsaId\":\"w11x64\",\"Name\":\"Windows 11 64-bit\"}]";

        /// <summary>
        /// Traced: ("A", null) shares the cached id, so it is NoUpdate even though its files
        /// differ. ("B", "A", false) carries the hash of "other", which the patched files cannot
        /// match, so it is InvalidUpdate.
        /// </summary>
        [Theory]
        [InlineData("B", null, true, PayloadUpdateType.FullUpdate)]
        [InlineData("B", "A", true, PayloadUpdateType.PartialUpdate)]
        [InlineData("A", null, true, PayloadUpdateType.NoUpdate)]
        [InlineData("B", "C", true, PayloadUpdateType.InvalidUpdate)]
        [InlineData("B", "A", false, PayloadUpdateType.InvalidUpdate)]
        public async Task UpdateReplacesOrPatchesTheCachedPayload(string payloadId, string? payloadFromId, bool rightHash, PayloadUpdateType expectedType)
        {
            // The cached package has a third file that the update does not list; the assertions
            // below expect it to be absent from the result.
            byte[] cached = MakeZip(Meta("A", null, null, SoftwareConfigurations, OperatingSystems, OemSupportContactInfo),
                (SoftwareConfigurations, OldSoftwareConfigurations),
                (OperatingSystems, OldOperatingSystems),
                (OemSupportContactInfo, "[]"));
            // The expected hash covers the two new texts joined in the order the metadata lists
            // them, software configurations first.
            string hash = rightHash ? Sha1(NewSoftwareConfigurations + NewOperatingSystems) : Sha1("other");
            string meta = Meta(payloadId, payloadFromId, hash, SoftwareConfigurations, OperatingSystems);
            var dmp = new diff_match_patch();
            // A patch carries the changed file as a diff and the other one whole.
            byte[] update = payloadFromId == null
                ? MakeZip(meta, (SoftwareConfigurations, NewSoftwareConfigurations), (OperatingSystems, NewOperatingSystems))
                : MakeZip(meta, ("software-configurations.diff", dmp.patch_toText(dmp.patch_make(OldSoftwareConfigurations, NewSoftwareConfigurations))), (OperatingSystems, NewOperatingSystems));

            PayloadUpdate payloadUpdate = await new PayloadUpdateController(null, null).GetPayloadUpdate("A", update, cached);

            Assert.Equal(expectedType, payloadUpdate.UpdateType);
            // Only real updates give a package; the type alone is checked otherwise.
            if (expectedType == PayloadUpdateType.FullUpdate || expectedType == PayloadUpdateType.PartialUpdate)
            {
                Assert.Equal("B", payloadUpdate.PayloadId);
                var result = new ZipController(new MemoryStream(payloadUpdate.Content));
                // Sorted so that the order of entries in the result does not matter; for a patch
                // the .diff entry must be gone and the OEM file must not carry over.
                Assert.Equal(new[] { "meta.json", OperatingSystems, SoftwareConfigurations }, result.GetFileNames().Order());
                // The result's meta.json is the downloaded one, text for text, even when the files
                // were patched.
                Assert.Equal(meta, Read(result, "meta.json"));
                Assert.Equal(NewSoftwareConfigurations, Read(result, SoftwareConfigurations));
                Assert.Equal(NewOperatingSystems, Read(result, OperatingSystems));
            }
            else
            {
                // An update that is not taken carries neither an id nor content.
                Assert.Null(payloadUpdate.PayloadId);
                Assert.Null(payloadUpdate.Content);
            }
        }

        /// <summary>
        /// Every field but the payload id, "from" id, hash and file list is fixed, so two calls
        /// with the same arguments give the same JSON.
        /// </summary>
        private static string Meta(string payloadId, string? payloadFromId, string? payloadHash, params string[] payloadFiles)
        {
            return JsonSerializer.Serialize(new ConfigurationMetadata
            {
                DataVersion = "1.0",
                Created = new DateTime(2024, 5, 1, 0, 0, 0, DateTimeKind.Utc),
                SourceEnvironment = "Production",
                AppName = "DSA",
                Location = "en",
                DataBuilderVersion = "1.0.0",
                PayloadId = payloadId,
                PayloadFromId = payloadFromId,
                PayloadFiles = payloadFiles.ToList(),
                PayloadHash = payloadHash
            });
        }

        private static byte[] MakeZip(string meta, params (string Name, string Text)[] files)
        {
            using var zip = new MemoryStream();
            // The archive must be disposed before ToArray so that its central directory is
            // written; MemoryStream.ToArray still works after the archive has closed the stream.
            using (var archive = new ZipArchive(zip, ZipArchiveMode.Create))
            {
                foreach (var (name, text) in files.Prepend(("meta.json", meta)))
                {
                    // Each entry stream is disposed before the next entry is created, since Create
                    // mode allows only one open entry at a time.
                    using var entry = archive.CreateEntry(name).Open();
                    entry.Write(Encoding.UTF8.GetBytes(text));
                }
            }

            return zip.ToArray();
        }

        private static string Sha1(string text)
        {
            // Gives 40 upper-case hex digits of the UTF-8 bytes.
            return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(text)));
        }

        private static string Read(ZipController zip, string name)
        {
            using var reader = new StreamReader(zip.GetFile(name));
            return reader.ReadToEnd();
        }
    }
}
