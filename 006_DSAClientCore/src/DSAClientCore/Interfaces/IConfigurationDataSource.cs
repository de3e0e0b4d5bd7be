using System;
using System.Threading.Tasks;
using DSAClientCore.Models;

namespace DSAClientCore.Interfaces
{
    /// <summary>
    /// Interface to get DSA configuration data
    /// </summary>
    public interface IConfigurationDataSource
    {
        /// <summary>
        /// Checks whether the current DSA client version supports the data version.
        /// </summary>
        /// <returns>true if client supports the data version
        /// else false</returns>
        Task<bool> DoesClientSupportDataVersion();
        
        /// <summary>
        /// Retrieves the DSA client version from the remote source.
        /// </summary>
        /// <returns>Returns version of current DSA client if remote source is greater than or equal to the base DSA client version. Else, returns the base DSA client version.</returns>
        Task<Version> GetCurrentDsaClientVersion();
        
        /// <summary>
        /// Retrieves the configuration metadata.
        /// </summary>
        Task<ConfigurationMetadata> GetConfigurationMetadataAsync();
        
        /// <inheritdoc cref="GetConfigurationMetadataAsync" />
        ConfigurationMetadata GetConfigurationMetadata();
        
        /// <summary>
        /// Source address
        /// </summary>
        Uri SourceUri { get; }
    }
}
