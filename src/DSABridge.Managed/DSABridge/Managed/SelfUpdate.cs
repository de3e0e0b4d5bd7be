/*
 * Posts an empty body to the self-update URI; any exception, including one from a null
 * RequestBuilder, returns Error.
 */
using System;
using Result = DSABridge.Managed.Models.Result;

namespace DSABridge.Managed
{
	public class SelfUpdate
	{
		public Result Update(RestClient restClient)
		{
			try
			{
				Uri uri = restClient.RequestBuilder.GetSelfUpdateRequest();
				restClient.PostResponseFromService(uri, string.Empty);

				return Result.Success;
			}
			catch
			{
				return Result.Error;
			}
		}
	}
}
