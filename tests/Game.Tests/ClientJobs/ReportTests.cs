/*
 * Checks the reports sent to the device SDK on login, on role creation and on yuanbao changes, and
 * that an exception in a frame is logged and uploaded as a dump together with the recent log
 * lines.
 */
using System;
using BRAVANIA;
using UnityEngine;
using Xunit;

namespace Game.Tests.ClientJobs
{
    [Collection("Core")]
    public class ReportTests
    {
        /// <summary>
        /// Throws on every Update, so one frame is enough to raise an exception.
        /// </summary>
        private class Thrower : MonoBehaviour
        {
            void Update() { throw new InvalidOperationException("boom"); }
        }

        [Fact]
        public void B16_The_SDK_hears_of_the_login_a_role_created_and_each_yuanbao_change()
        {
            // The calls are cleared before the world is built, because the login reports are made
            // while it starts.
            AndroidJavaObject.Calls.Clear();
            using (JobWorld w = new JobWorld(null, true))
            {
                // A first login reports the new role, then the login.
                int nCreate = AndroidJavaObject.Calls.FindIndex(c => c.EndsWith(".SubmitUserInfoOnCreatRole"));
                Assert.True(nCreate >= 0);
                Assert.True(AndroidJavaObject.Calls.FindIndex(c => c.EndsWith(".SubmitUserInfoOnLoginGame")) > nCreate);

                PtcG2CNtf_YuanBaoChange oChange = new PtcG2CNtf_YuanBaoChange { m_nYuanBaoDelta = 60 };
                // The purchased total is set to 60 to match the delta, so the account ends at 60.
                oChange.m_oYuanBao.m_qwPurchaseYuanBao = 60;
                w.Peer.Send(oChange);
                // Waits until the account has applied the notice before looking for its report.
                Assert.True(w.FramesUntil(() => w.World.Core.Account.GetYuanBao() == 60));
                Assert.Contains(AndroidJavaObject.Calls, c => c.EndsWith(".SubmitUserInfoOnYuanbaoChange"));

                MtaStatSDK.TrackAppStepInto("login");
                // The recorded call holds the whole Java path, ending in
                // getInstance.trackAppStepInto.
                Assert.Contains(AndroidJavaObject.Calls, c => c.EndsWith(".MtaStatSDK.getInstance.trackAppStepInto"));
            }
        }

        [Fact]
        public void B18_An_exception_is_logged_and_its_report_uploads_to_the_server_with_the_recent_log()
        {
            using (JobWorld w = new JobWorld(null, true))
            {
                // The engine reports the exception to the client's log callback, which writes it to the log and uploads
                // its report.
                Debug.Log("a line before the fault");
                new GameObject("faulty").AddComponent<Thrower>();
                // One frame runs Thrower.Update once.
                w.Frames(1);
                Assert.Contains(w.World.m_oLog.m_oLines, l => l.Contains("InvalidOperationException: boom"));

                // The upload reaches the server peer as a PtcC2MNtf_UploadDump.
                string strDump = w.Peer.Recv<PtcC2MNtf_UploadDump>(w.World).m_strDumpInfo;
                Assert.StartsWith("Device: ", strDump);
                // The earlier log line appears in the dump, each line ending with a newline.
                Assert.Contains("a line before the fault" + Environment.NewLine, strDump);
                // The exception line is followed by its stack trace, whose lines begin with "   at
                // ".
                Assert.Contains("InvalidOperationException: boom" + Environment.NewLine + "   at ", strDump);
            }
        }
    }
}
