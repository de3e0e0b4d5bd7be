// Stand-in for DSACoreInterop.Processor (README, "Stand-ins"): reads the machine description's
// "Processor" section instead of CPUID.
namespace DSACoreInterop
{
    /// <summary>
    /// The processor query.
    /// </summary>
    public class Processor
    {
        /// <summary>
        /// Returns the vendor, brand, family and model of the machine's processor.
        /// </summary>
        public ProcessorDetails GetProcessorDetails()
        {
            var section = Machine.Section("Processor").Value;
            return new ProcessorDetails
            {
                Vendor = section.GetProperty("Vendor").GetString(),
                Brand = section.GetProperty("Brand").GetString(),
                Family = section.GetProperty("Family").GetInt32(),
                Model = section.GetProperty("Model").GetInt32()
            };
        }
    }

    /// <summary>
    /// What CPUID tells about the processor.
    /// </summary>
    public class ProcessorDetails
    {
        /// <summary>
        /// The vendor string, e.g. "GenuineIntel" or "AuthenticAMD".
        /// </summary>
        public string Vendor { get; set; }

        /// <summary>
        /// The brand string.
        /// </summary>
        public string Brand { get; set; }

        /// <summary>
        /// The display family.
        /// </summary>
        public int Family { get; set; }

        /// <summary>
        /// The display model.
        /// </summary>
        public int Model { get; set; }
    }
}
