/*
 * Numbers the application types 0 to 5 explicitly, and sets BraroBex at 666.
 */
namespace Calbedex.Plugins.Core.RPC
{
	public enum ApplicationTypeEnum
	{
		Unknown = 0,
		CalbedexQA = 1,
		CalbedexBV = 2,
		CalbedexFM = 3,
		CalbedexBP = 4,
		CalbedexFreeBIM = 5,
		BraroBex = 666
	}
}
