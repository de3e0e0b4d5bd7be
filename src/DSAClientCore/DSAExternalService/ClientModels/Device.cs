/*
 * Plain model of one scanned device: its category, current driver version and the candidate driver
 * update matched to it.
 */
namespace DSAExternalService.ClientModels
{
    public class Device
    {
        public uint Id { get; set; }
        public string Name { get; set; }
        public string Category { get; set; }
        public string CurrentDriverVersion { get; set; }
        public string UnmodifiedCurrentDriverVersion { get; set; }
        public AvailableUpdate UpdatedDriver { get; set; }
    }
}
