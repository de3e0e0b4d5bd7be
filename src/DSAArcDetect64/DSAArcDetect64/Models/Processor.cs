/*
 * Reads the processor vendor, brand, family and model through the native processor query and
 * reports whether the CPU is Intel.
 */
namespace DSAArcDetect64.Models
{
    using System;
    using Intel.DSA.CommonCore.Rules.Models;
    public class Processor
    {
        const string VendorIntel = "GenuineIntel";
        Config Config { get; set; }
        protected DSACoreInterop.Processor ProcessorNative { get; set; }

        public Processor(Config config)
        {
            this.Config = config;
            this.ProcessorNative = new DSACoreInterop.Processor();
        }

        public bool IsIntelProcessor(out string vendor, out string brand, out int family, out int model)
        {
            var result = this.ProcessorNative.GetProcessorDetails();
            vendor = result.Vendor;
            brand = result.Brand;
            family = result.Family;
            model = result.Model;

            // The vendor must equal "GenuineIntel" exactly, including case; the details are handed
            // out whether or not it matches.
            return (String.Compare(vendor, VendorIntel, ignoreCase: false) == 0);
        }
    }
}
