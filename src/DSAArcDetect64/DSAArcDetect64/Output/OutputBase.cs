/*
 * Base for the console output modes: stores the data URI and OEM name from the command line and
 * can load the Rebar.json configuration into the Config field. Subclasses that read Config must
 * call LoadConfig first, since nothing else fills it.
 */
using System;
using System.IO;
using DSAArcDetect64.Models;

namespace DSAArcDetect64.Output
{
    public abstract class OutputBase
    {
        const string REBAR_CONFIG_FILENAME = "Rebar.json";

        #region Data
        protected Config Config;
        #endregion // Data

        #region Properties
        protected Uri DataUri { get; }
        protected string OemName { get; }
        #endregion // Properties

        public virtual void RunDetection() { }

        #region Protected Methods
        protected OutputBase(Uri dataUri, string oemName)
        {
            this.DataUri = dataUri;
            this.OemName = oemName;
        }

        /// <summary>
        /// This throws only when the file parses to null, as with a JSON literal null. A missing
        /// file or invalid JSON already throws inside LoadConfigFromFile, because the fallback path
        /// is opened without an existence check.
        /// </summary>
        protected void LoadConfig()
        {
            // Get the Detection Configuration file
            if (!this.LoadConfigFromFile())
            {
                throw new Exception($"Error reading '{REBAR_CONFIG_FILENAME}' configuration file.");
            }
        }

        protected bool LoadConfigFromFile()
        {
            // The working directory's file comes first; without one, the executable folder's.
            string path = ".\\" + REBAR_CONFIG_FILENAME;
            using (FileStream openStream = File.OpenRead(File.Exists(path) ? path : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, REBAR_CONFIG_FILENAME)))
            {
                this.Config = Config.LoadFromJsonStream(openStream);
            }
            return this.Config != null;
        }

        #endregion // Protected Methods
    }
}
