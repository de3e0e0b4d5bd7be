namespace DSAClientCore.Models
{
    /// <summary>
    /// The outcome of one of the scan's parallel steps (devices, storage devices, inventory).
    /// </summary>
    public class PopulateSessionSubtaskResult
    {
        /// <summary>
        /// What the step gathered; null when it failed.
        /// </summary>
        public object Data { get; set; }

        /// <summary>
        /// False when the step failed and the session keeps its earlier data.
        /// </summary>
        public bool Success { get; set; }
    }
}
