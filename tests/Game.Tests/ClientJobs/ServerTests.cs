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
        private static string Server(ushort wZone, string strName, string strMore)
        {
            return "<server name=\"" + strName + "\" zoneid=\"" + wZone + "\" order=\"1\" ip=\"127.0.0.1\" port=\"9000\" " + strMore + "/>";
        }

        [Fact]
        public void B6_ServerManager_groups_the_zones_shows_the_promoted_ones_and_reports_the_one_chosen()
        {
            PlayerPrefs.SetInt("LoginServer", 2);
            using (JobWorld w = new JobWorld(d => d.Write("serverlist.xml", "<root><serverlist>"
                + Server(1, "a", "state=\"2\" promotion=\"true\"") + Server(2, "b", "newserver=\"true\"") + Server(12, "c", "")
                + Server(50001, "cross", "") + "</serverlist></root>")))
            {
                ServerManager oServers = ServerManager.Instance;
                oServers.Init();
                // The last login's zone comes first; cross-server zones are not listed; zones go in tens.
                Assert.Equal(2, oServers.GetDefaultServer().m_wZoneID);
                Assert.Equal(3, oServers.GetAllServer().Count);
                Assert.Equal(new ushort[] { 12 }, oServers.GetServerList(2).ConvertAll(c => c.m_wZoneID));
                Assert.Equal("001a", oServers.GetServerNameByZoneID(1));
                Assert.Equal(MultiLang.GetTextF("安卓{0}服", 15), oServers.GetServerNameByZoneID(20015));

                // The picker's prefab: the promoted page's grid holds one row to copy.
                GameObject oPrefab = Resources.Load<GameObject>("UI/UI_Servicer");
                oPrefab.transform.Find("Servicer/Grid").GetChild(0);
                CServerCfg oChosen = null;
                oServers.ShowServer("UI/UI_Servicer", new List<AccountBriefInfo>(), a => { oChosen = (CServerCfg)a[0]; return null; });
                Transform oRow = GameObject.Find("UI_Servicer(Clone)").transform.Find("Servicer/Grid").GetChild(0);
                Assert.Equal(MultiLang.GetTextF("{0:D3}服 {1}", 1, "a"), oRow.Find("Text").GetComponent<UILabel>().text);
                Assert.Equal("Green_icon", oRow.Find("Icon/Ico_Red").GetComponent<UISprite>().spriteName);

                UICamera.Notify(oRow.gameObject, "OnClick", null);
                Assert.Equal(1, oChosen.m_wZoneID);
                Assert.False(oServers.OnBackClick());
                oServers.LastLoginServer = oChosen;
                Assert.Equal(1, PlayerPrefs.GetInt("LoginServer", 0));
                Assert.Null(Engine.LastException);
            }
        }
    }
}
