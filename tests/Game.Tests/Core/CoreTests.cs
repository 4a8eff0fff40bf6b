/*
 * Tests the core's start and a few rules on a CoreWorld loaded from the shipped tables: Init
 * stopping at a missing table, the gold and hero level checks on a skill level-up, a repacked
 * skill table with a new column, and skill scripts run from a token stream. Each world test edits
 * files before or after Init as the step being tested needs.
 */
using GameCore;
using OBBENOR;
using core.skill;
using Xunit;

namespace Game.Tests.Core
{
    [Collection("Core")]
    public class CoreTests
    {
        [Fact]
        public void Init_stops_at_a_required_table_that_is_missing()
        {
            using (CoreWorld w = new CoreWorld())
            {
                // Deleted before Init, so its table fails and Init stops early: the chapter
                // manager is never set.
                System.IO.File.Delete(System.IO.Path.Combine(w.m_strRoot, "Tables/vipgrowth.txt"));
                w.Init();
                Assert.Contains(w.m_oLog.m_oLines, l => l.Contains("VipGrowthTable Init Fail"));
                Assert.Null(w.Core.ChapterMgr);
            }
        }

        [Fact]
        public void C7_Skill_level_up_needs_gold_and_a_hero_above_the_skill()
        {
            using (CoreWorld w = new CoreWorld())
            {
                w.Init();
                w.Login();
                HeroDevelop pDevelop = w.Core.Account.HeroDevelop;
                Assert.Equal(ECliRetCode.ECRC_SUCCESS, pDevelop.CanSkillLevelup(1001, 1));

                // The server's answer to a level-up: gold spent.
                new PtcG2CNtf_GoldChange { m_qwCurGold = 30, m_nGoldDelta = -70 }.Process(w.Core, 0);
                Assert.Equal(30ul, w.Core.Account.GetGold());
                Assert.Contains("VALUESTYPE_GOLD:30:-70", w.m_oCallBack.m_oValues);
                Assert.Equal(ECliRetCode.ECRC_NOT_ENOUGH_GOLD, pDevelop.CanSkillLevelup(1001, 1));

                // The skill raised to the hero's level 5, as the level-up's reply leaves it.
                w.Core.Account.GetRawSingleHero(1001).m_oSkillLevel[0].m_wSkillLevel = 5;
                Assert.Equal(ECliRetCode.ECRC_HERO_LEVEL_NOT_ENOUGH, pDevelop.CanSkillLevelup(1001, 1));
            }
        }

        [Fact]
        public void C5_A_skill_whose_cooldown_stops_at_a_minimum_below_it_loads()
        {
            using (CoreWorld w = new CoreWorld())
            {
                w.Init();
                // Skill.txt with a MinCoolDown column: skill 102's 5000 ms cooldown stops at 1000 ms.
                string[] aRows = System.IO.File.ReadAllLines(System.IO.Path.Combine(w.m_strRoot, "Tables/Skill.txt"));
                for (int i = 0; i < aRows.Length; i++)
                {
                    // Rows 0 and 1 get the column name, the row starting "102" gets 1000 and every
                    // other row 0; row 0 "Id\t..." becomes "Id\t...\tMinCoolDown".
                    aRows[i] += i < 2 ? "\tMinCoolDown" : aRows[i].StartsWith("102\t") ? "\t1000" : "\t0";
                }
                // Packed as SkillManager.SaveSkillTable packs it, into the data folder.
                COctetsStream os = new COctetsStream();
                os.Marshalstring(string.Join("\n", aRows) + "\n");
                // The key is read from the manager's private field so the file is encrypted the
                // way Reload decrypts it.
                byte[] aKey = (byte[])typeof(global::core.common.skill.SkillManager).GetField("key", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(w.Core.SkillManager);
                System.IO.File.WriteAllBytes(System.IO.Path.Combine(w.m_strRoot, "Tables/skill/Skill.z.bytes"), global::core.utility.Extensions.EncryptedString(os, aKey));
                // Reload reads the file just written, so skill 102 now has the 1000 ms minimum.
                Assert.True(w.Core.SkillManager.Reload());
                Assert.Equal(1000, w.Core.SkillManager.Find(102).MinCoolDown);
            }
        }

        [Fact]
        public void C6_A_skill_script_the_parser_tokenized_is_parsed_and_run()
        {
            // A block comment may hold a '*' and later a '/' before its end.
            string strCode = "/* hit * 3 / 2 */ var $base := 3;\nfunction Hit(var $a, var $b) { if ($a > $b) { return $a * $base; } return $b - $a; }\n"
                + "function Scale(var $x, var $k) { var $f := <$k>(var $a) { return $a * $k; }; return $f($x); }\n"
                + "function Cap(var $a) { if ($a > 9) $a := 9; return $a; }\n"
                + "function Find(var $n) { var $i := 0; while ($i < 9) { if ($i = $n) { return $i; } $i := $i + 1; } return -1; }\n";
            COctetsStream os = new COctetsStream();
            Assert.True(new global::core.script.ScriptParser().Tokenize(strCode, os));

            global::core.script.SkillScriptParser oParser = new global::core.script.SkillScriptParser(null);
            global::core.script.Runtime oRuntime = new global::core.script.Runtime();
            oRuntime.Parser = oParser;
            // Execute runs the top level, setting $base to 3 and defining the four functions.
            // Hit(4,2): 4 > 2, so 4 * 3 = 12; Hit(2,5): 5 - 2 = 3; Scale(4,10) = 40; Cap(12) = 9;
            // Find(4) returns when $i reaches 4.
            oParser.Parse(os).Execute(oRuntime);
            Assert.Equal(12.0, oParser.CallFunction<double>("Hit", oRuntime, 4.0, 2.0));
            Assert.Equal(3.0, oParser.CallFunction<double>("Hit", oRuntime, 2.0, 5.0));
            // A lambda called with a variable gets the caller's value.
            Assert.Equal(40.0, oParser.CallFunction<double>("Scale", oRuntime, 4.0, 10.0));
            // An if without braces or else, then the next statement.
            Assert.Equal(9.0, oParser.CallFunction<double>("Cap", oRuntime, 12.0));
            // A return inside a loop leaves the function.
            Assert.Equal(4.0, oParser.CallFunction<double>("Find", oRuntime, 4.0));
        }
    }
}
