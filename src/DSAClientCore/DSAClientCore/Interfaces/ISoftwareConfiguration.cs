/*
 * Contract that filters a list of software configurations, either generally or for an Intel system
 * by board number. It exposes read-only driver, program, custom and registry groups plus one BIOS
 * configuration. IsIntelSystem takes the board manufacturer and model together with the
 * configuration list.
 */
using DSAClientCore.Models;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DSAClientCore.Interfaces
{
    public interface ISoftwareConfiguration
    {
        void FilterConfigurations(List<SoftwareConfiguration> softwareConfigurations);
        void FilterIntelSystemConfigurations(List<SoftwareConfiguration> softwareConfigurations, string boardNumber);
        ReadOnlyCollection<SoftwareConfiguration> GetDriverConfigurations();
        ReadOnlyCollection<SoftwareConfiguration> GetProgramConfigurations();
        ReadOnlyCollection<SoftwareConfiguration> GetCustomConfigurations();
        ReadOnlyCollection<SoftwareConfiguration> GetRegistryConfigurations();
        SoftwareConfiguration GetBiosConfiguration();
        bool IsIntelSystem(string boardManufacturer, string boardModel, List<SoftwareConfiguration> softwareConfigurations);
    }
}
