/*
 * Called for an RPC with its id, argument, result and an extra result.
 */
namespace OBBENOR
{
    public delegate void RpcHandlerDelegate(uint dwRpcID, object oArg, object oRes, object oExtendRes);
}
