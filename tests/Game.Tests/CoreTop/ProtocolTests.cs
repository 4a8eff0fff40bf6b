/*
 * Checks the protocol registry end to end. Every registered protocol, and the Arg and Res of every
 * registered RPC, is filled with non-default values by reflection. Each is then marshaled to bytes
 * and unmarshaled into a fresh instance, and the two are compared by leftover bytes, by
 * re-marshaled bytes and by printed text. Make and Fill call each other recursively and share
 * m_nSeed, so successive fields get different numbers. Failures are collected as strings rather
 * than asserted one by one, so a single run reports every failing type. The other tests pin the
 * comma between printed map entries and check that registry keys, each template's protocol ID and
 * the send and receive ID lists agree.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using OBBENOR;
using Xunit;

namespace Game.Tests.CoreTop
{
    public class ProtocolTests
    {
        /// <summary>
        /// xUnit builds a new test-class instance for each test, so this counter starts at 0 in
        /// every test.
        /// </summary>
        private int m_nSeed;

        // Fills every public field with a value that is not its default, recursing into
        // nested CData, lists, maps and sets (one element each).
        private object Make(Type t, int nDepth)
        {
            // n cycles through 1 to 100 and never reaches 0: seed 1 gives 2, seed 99 gives 100 and
            // seed 100 gives 1.
            int n = (++m_nSeed % 100) + 1;
            if (t == typeof(string)) return "s" + n;
            if (t == typeof(bool)) return true;
            if (t.IsEnum)
            {
                Array a = Enum.GetValues(t);
                // Takes the last entry in GetValues order, which is sorted by underlying value.
                return a.GetValue(a.Length - 1);
            }
            // Because n is at most 100, it fits every numeric primitive, sbyte included.
            if (t.IsPrimitive) return Convert.ChangeType(n, t);
            // Returning null leaves the field as its constructor set it, which stops recursion
            // through types that contain themselves.
            if (nDepth > 4) return null;
            if (typeof(CData).IsAssignableFrom(t))
            {
                object o = Activator.CreateInstance(t);
                Fill(o, nDepth + 1);
                return o;
            }
            // Covers generic collections that have a parameterless constructor; each one gets a
            // single element.
            if (t.IsGenericType && t.GetConstructor(Type.EmptyTypes) != null)
            {
                Type[] args = t.GetGenericArguments();
                object c = Activator.CreateInstance(t);
                object k = Make(args[0], nDepth + 1);
                // If no element can be made, an empty collection is still returned, so the field
                // gets a fresh instance rather than staying unset.
                if (k == null) return c;
                if (c is IList l) { l.Add(k); }
                else if (c is IDictionary d) { object v = Make(args[1], nDepth + 1); if (v != null) d[k] = v; }
                else { MethodInfo add = t.GetMethod("Add"); if (add != null && add.GetParameters().Length == 1) add.Invoke(c, new[] { k }); }
                return c;
            }
            return null;
        }

        private void Fill(object o, int nDepth)
        {
            foreach (FieldInfo f in o.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                // Readonly fields are skipped, so each keeps whatever its constructor gave it.
                if (f.IsInitOnly) continue;
                object v = Make(f.FieldType, nDepth);
                // A null from Make means no value is known for that type, so the field's existing
                // value stays.
                if (v != null) f.SetValue(o, v);
            }
        }

        private static byte[] Bytes(CData o)
        {
            COctetsStream os = new COctetsStream();
            os.Marshal(o);
            // Copies exactly Size() bytes out of Data(); an empty stream yields an empty array
            // without touching Data().
            byte[] a = new byte[os.Size()];
            if (a.Length > 0) Array.Copy(os.Data(), a, a.Length);
            return a;
        }

        private static string Text(CData o)
        {
            // The printed form doubles as a readable failure message when the two objects differ.
            return o.MarshalString(new CStringBuilder()).ToString();
        }

        // Marshals a filled object, unmarshals it into a fresh one and checks that nothing is
        // left over, and that the copy marshals and prints the same.
        private string RoundTrip(string strName, CData oData)
        {
            try
            {
                Fill(oData, 0);
                byte[] a = Bytes(oData);
                // CreateData gives a fresh instance of the same type for the bytes to be read
                // into.
                CData oCopy = oData.CreateData();
                COctetsStream os = new COctetsStream();
                // With zero bytes nothing is pushed, and unmarshaling then runs on an empty
                // stream.
                if (a.Length > 0) os.PushBack(a, a.Length);
                os.UnMarshal(oCopy);
                // Bytes left over mean the reader consumed fewer bytes than the writer produced.
                if (!os.eos()) return strName + ": bytes left";
                // Marshaling the copy must reproduce the original bytes exactly, compared element
                // by element.
                if (!((IStructuralEquatable)a).Equals(Bytes(oCopy), StructuralComparisons.StructuralEqualityComparer)) return strName + ": bytes differ";
                if (Text(oData) != Text(oCopy)) return strName + ": " + Text(oData) + " != " + Text(oCopy);
                return null;
            }
            catch (Exception e)
            {
                // An exception in any step becomes a failure string, so one bad type doesn't stop
                // the loop over the rest.
                return strName + ": " + e.GetType().Name + " " + e.Message;
            }
        }

        [Fact]
        public void C1_Every_registered_protocol_and_rpc_round_trips()
        {
            CProtocolCfgMgr oMgr = new CProtocolCfgMgr();
            List<string> oFailed = new List<string>();
            foreach (KeyValuePair<uint, CProtocol> kv in oMgr.GetAllProtocolTemplate())
            {
                oFailed.Add(RoundTrip(kv.Value.GetName(), kv.Value.CreateData()));
            }
            foreach (KeyValuePair<uint, CRpc> kv in oMgr.GetAllRpcTemplate())
            {
                // Create gives an RPC instance whose Arg and Res templates supply the objects
                // under test.
                CRpc oRpc = kv.Value.Create();
                oFailed.Add(RoundTrip(oRpc.GetName() + ".Arg", oRpc.GetArg().CreateData()));
                oFailed.Add(RoundTrip(oRpc.GetName() + ".Res", oRpc.GetRes().CreateData()));
            }
            // A null from RoundTrip means that type passed.
            oFailed.RemoveAll(s => s == null);
            // The failure message lists each failing type on its own line.
            Assert.True(oFailed.Count == 0, string.Join("\n", oFailed));
        }

        [Fact]
        public void C1_Marshal_string_puts_a_comma_between_map_entries()
        {
            PtcG2CNtf_UpdateFestivalPackageCount oCount = new PtcG2CNtf_UpdateFestivalPackageCount();
            oCount.m_oFestivalPackageCount[1] = 5;
            oCount.m_oFestivalPackageCount[2] = 6;
            // The printed map starts with its count in brackets, then lists its entries in braces
            // separated by commas.
            Assert.Contains("[2]({1,5},{2,6}", Text(oCount));
            PtcM2CNtf_EliteMatchDivisionMap oDivision = new PtcM2CNtf_EliteMatchDivisionMap();
            oDivision.m_oDivisionMap[1] = new List<ushort> { 5 };
            oDivision.m_oDivisionMap[2] = new List<ushort> { 6 };
            // For a map of lists only the separator between entries is checked, since the print
            // form of the inner list isn't pinned here.
            Assert.Contains("},{2,", Text(oDivision));
            WuShuangInfo oWuShuang = new WuShuangInfo();
            oWuShuang.m_oYCHGMaxStar[1] = 5;
            oWuShuang.m_oYCHGMaxStar[2] = 6;
            Assert.Contains("{1,5},{2,6}", Text(oWuShuang));
        }

        [Fact]
        public void C1_Registered_ids_match_the_classes_and_every_wire_id_has_a_template()
        {
            CProtocolCfgMgr oMgr = new CProtocolCfgMgr();
            SortedDictionary<uint, CProtocol> oPtcs = oMgr.GetAllProtocolTemplate();
            SortedDictionary<uint, CRpc> oRpcs = oMgr.GetAllRpcTemplate();
            foreach (KeyValuePair<uint, CProtocol> kv in oPtcs)
            {
                // Each dictionary key must equal the ID that its own template reports.
                Assert.True(kv.Key == kv.Value.GetProtocolID(), kv.Value.GetName());
            }
            foreach (KeyValuePair<uint, CRpc> kv in oRpcs)
            {
                Assert.True(kv.Key == kv.Value.GetProtocolID(), kv.Value.GetName());
            }
            // Every ID the manager lists for sending or receiving must resolve to a protocol or an
            // RPC template.
            foreach (uint dwID in oMgr.GetSendProtocolInfo())
            {
                Assert.True(oPtcs.ContainsKey(dwID) || oRpcs.ContainsKey(dwID), "send " + dwID);
            }
            foreach (uint dwID in oMgr.GetRecvProtocolInfo())
            {
                Assert.True(oPtcs.ContainsKey(dwID) || oRpcs.ContainsKey(dwID), "recv " + dwID);
            }
        }
    }
}
