/*
 * Runs the resizable BAR detection for the OEM name and prints the result as indented JSON. The
 * detection loads its own configuration, so LoadConfig is not needed here.
 */
using System;
using Intel.DSA.CommonCore.Rules.Models;

namespace DSAArcDetect64.Output
{
    public class JsonOutput : OutputBase
    {
        public JsonOutput(Uri dataUri, string oemName) : base(dataUri, oemName) { }

        public override void RunDetection()
        {
            var detection = new ResizableBarDetection();
            detection.Detect(out var output, this.OemName);
            Console.WriteLine(output.SerializeToJson());
        }
    }
}
