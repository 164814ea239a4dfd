/*
 * Carries a failed call's error type, numeric code, message and target scene. All four are set
 * once in the constructor and have private setters.
 */
using Solleren.Eagle.Network;

namespace Solleren.Eagle.Network
{
	public class RpcError
	{
		public string ErrorType { get; private set; }
		
		public string Message { get; private set; }
		
		public string TargetScene { get; private set; }
		
		public int Code { get; private set; }
		
		public RpcError(string errorType, int code, string message, string targetScene)
		{
			ErrorType = errorType;
			Message = message;
			TargetScene = targetScene;
			Code = code;
		}
	}
}
