namespace DSARestService
{
    /// <summary>
    /// The answer to a REST API request: the HTTP status code, a message for failures and the
    /// data written as the JSON body.
    /// </summary>
    public class ApiResponse
    {
        public int StatusCode { get; set; }

        public string Message { get; set; }

        public object Data { get; set; }

        /// <summary>
        /// Sets the status code, message and data at once.
        /// </summary>
        public void Populate(int statusCode, string? message = null, object? data = null)
        {
            StatusCode = statusCode;
            Message = message;
            Data = data;
        }
    }
}
