/*
 * Handles the reply to protocol 406 by keeping a bounded history of successful DianJinRes results
 * in the DianJin processor and posting a DianJInResultMessage for every reply. The list is trimmed
 * from the front, so it holds the most recent results with the oldest first.
 */
using GameCore;
using System.Collections.Generic;
using OBBENOR;

    public class RpcC2GReq_DianJin : OBBENOR.CRpc
    {
        public const uint PROTOCOL_TYPE = 406;
        public static uint sm_dwTimeout = 10000;


        public override string GetName()
        {
            return "RpcC2GReq_DianJin";
        }
        public override ushort GetProfileLevel() { return 0; }
        public override uint GetTimeOut() { return sm_dwTimeout; }
        public override CRpc Create() { return new RpcC2GReq_DianJin(); }
        public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg) { OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as DianJinArg); }
        public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes) { OnCall(pNetworkCallBack, dwTcpLinkID, roArg as DianJinArg, roRes as DianJinRes); }
        public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes) { OnReply(pNetworkCallBack, dwTcpLinkID, roArg as DianJinArg, roRes as DianJinRes); }
        public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, DianJinArg roArg, DianJinRes roRes)
        {
        }
        public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, DianJinArg roArg, DianJinRes roRes)
        {
            List<DianJinRes> record = ((CCore)pNetworkCallBack).DianJinProcessor.DianJinrRecord;
            if (roRes.m_eResult == ECliRetCode.ECRC_SUCCESS)
            {
                // Drops the oldest entries until there is room for one more. Example: with a max
                // of 3 and 3 records, one is removed, leaving 2, and the add below brings it back
                // to 3. With a max of 0, the Count > 0 guard stops the loop once the list is
                // empty, and the list then holds one entry.
                while (record.Count > 0 && record.Count >= ((CCore)pNetworkCallBack).DianJinProcessor.m_dwDianJinMaxCount)
                {
                    record.RemoveAt(0);
                }
                // The response object itself is stored, not a copy.
                record.Add(roRes);
            }
            // Built and posted outside the success check, so failed results are dispatched too.
            DianJInResultMessage msg = new DianJInResultMessage(roRes);
            ((CCore)pNetworkCallBack).MessageDispatcher.PostMessage(msg);
        }
        public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, DianJinArg roArg)
        {
        }
        public RpcC2GReq_DianJin() : base(406, new DianJinArg(), new DianJinRes()) { }
    }
