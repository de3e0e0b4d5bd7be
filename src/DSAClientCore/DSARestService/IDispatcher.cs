namespace DSARestService
{
    /// <summary>
    /// Routes a REST API request to the code that answers it.
    /// </summary>
    public interface IDispatcher
    {
        /// <summary>
        /// Answers a request: the response's status code, message and data.
        /// </summary>
        Task<ApiResponse> Dispatch(BaseApiMethod method);
    }
}
