/*
 * Checks how ServerManager reads a server list: the default server, which zones are counted, how
 * zones are grouped, and how names are built for zones that are listed and zones that are not.
 */
using System.Collections.Generic;
using BRAVANIA;
using GameCore;
using UnityEngine;
using Xunit;

namespace Game.Tests.ClientJobs
{
    [Collection("Core")]
    public class ServerTests
    {
        /// <summary>
        /// Builds one server element. Every server shares the same address, port and order, so only
        /// the zone, the name and the extra attributes differ.
        /// </summary>
        private static string Server(ushort wZone, string strName, string strMore)
        {
            return "<server name=\"" + strName + "\" zoneid=\"" + wZone + "\" order=\"1\" ip=\"127.0.0.1\" port=\"9000\" " + strMore + "/>";
        }

        [Fact]
        public void B6_ServerManager_groups_the_zones_and_puts_the_last_login_s_first()
        {
            // Set before the world starts, so zone 2 counts as the last login.
            PlayerPrefs.SetInt("LoginServer", 2);
            using (JobWorld w = new JobWorld(d => d.Write("serverlist.xml", "<root><serverlist>"
                + Server(1, "a", "state=\"2\" promotion=\"true\"") + Server(2, "b", "newserver=\"true\"") + Server(12, "c", "")
                + Server(50001, "cross", "") + "</serverlist></root>")))
            {
                ServerManager oServers = ServerManager.Instance;
                oServers.Init();
                // The last login's zone comes first; cross-server zones are not listed; zones go in tens.
                Assert.Equal(2, oServers.GetDefaultServer().m_wZoneID);
                // Four servers are listed but three are counted, because cross zone 50001 is left
                // out.
                Assert.Equal(3, oServers.GetAllServer().Count);
                // Group 2 holds only zone 12; zones 1 and 2 belong to group 1.
                Assert.Equal(new ushort[] { 12 }, oServers.GetServerList(2).ConvertAll(c => c.m_wZoneID));
                // Zone 1's name "a" is shown as the zone padded to three digits and then the name:
                // "001a".
                Assert.Equal("001a", oServers.GetServerNameByZoneID(1));
                // Zone 20015 is not in the list. Its name comes from the localized format filled
                // with 15.
                Assert.Equal(MultiLang.GetTextF("安卓{0}服", 15), oServers.GetServerNameByZoneID(20015));
                Assert.Null(Engine.LastException);
            }
        }
    }
}
