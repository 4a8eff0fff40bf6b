/*
 * Writes tab-separated tables into the folder that Boot returns, then checks how they are read.
 * StringTable and IconTable look up keys and IDs, and fall back when one is missing. A row that
 * lacks a cell fails the whole table. The story parser follows begin/end blocks nested by tabs and
 * rejects a block that is closed in the wrong order.
 */
using BRAVANIA;
using BRAVANIA.Data;
using Xunit;

namespace Game.Tests.Client
{
    [Collection("Client")]
    public class DataTests
    {
        [Fact]
        public void B3_StringTable_and_IconTable_read_tab_files()
        {
            using (LocalHttp patch = new LocalHttp())
            {
                string pdp = ClientKit.Boot(patch.Url);
                // Tables are written only after RunUntil reports that ResMgr exists; if it
                // doesn't, the test stops here.
                Assert.True(ClientKit.RunUntil(() => ResMgr.Instance != null));
                // The arguments after the name are the file's lines. The String rows check that a
                // written backslash-n becomes a real line break and that quotes around a key or
                // value are dropped.
                ClientKit.WriteTable(pdp, "Tables/String", "comment", "Key\tValue", "HELLO\tline one\\nline two", "\"QUOTED\"\t\"v\"");
                ClientKit.WriteTable(pdp, "Tables/IconTable", "comment", "ID\tAtlas\tName", "1\tCommon\tIcon_01", "7\tHero\tIcon_07");

                Assert.True(StringTable.Instance.Init());
                Assert.True(IconTable.Instance.Init());

                Assert.Equal("line one\nline two", StringTable.Instance.GetString("HELLO"));
                Assert.Equal("v", StringTable.Instance.GetString("QUOTED"));
                // A key with no row comes back unchanged.
                Assert.Equal("MISSING", StringTable.Instance.GetString("MISSING"));
                Assert.Equal("Icon_07", IconTable.Instance.GetIcon(7).Name);
                // ID 0 has no row and gives the row of ID 1, the first one written.
                Assert.Equal("Icon_01", IconTable.Instance.GetIcon(0).Name);
            }
        }

        [Fact]
        public void A_row_with_a_missing_cell_fails_the_table()
        {
            using (LocalHttp patch = new LocalHttp())
            {
                string pdp = ClientKit.Boot(patch.Url);
                Assert.True(ClientKit.RunUntil(() => ResMgr.Instance != null));
                // The only row has two cells under a three-column header.
                ClientKit.WriteTable(pdp, "Tables/IconTable", "comment", "ID\tAtlas\tName", "1\tCommon");
                Assert.False(IconTable.Instance.Init());
            }
        }

        [Fact]
        public void Story_file_parser_builds_stories_and_rejects_a_wrong_end()
        {
            using (LocalHttp patch = new LocalHttp())
            {
                string pdp = ClientKit.Boot(patch.Url);
                Assert.True(ClientKit.RunUntil(() => ResMgr.Instance != null));
                // Leading tabs show nesting, and the // line inside the block must not stop the
                // load.
                ClientKit.WriteTable(pdp, "Tables/Stories",
                    "StorySystem\tbegin",
                    "\tnumWordPerSecond\t12",
                    "\t// a comment",
                    "\tStory\tbegin",
                    "\t\tname\tintro",
                    "\tStory\tend",
                    "StorySystem\tend");
                // This file closes StorySystem while its Story block is still open, which
                // LoadFromFile must reject.
                ClientKit.WriteTable(pdp, "Tables/Broken", "StorySystem\tbegin", "\tStory\tbegin", "\tStorySystem\tend");

                StorySystem system = new StorySystem();
                Assert.True(system.LoadFromFile("Tables/Stories"));
                Assert.Equal(12, system.numWordPerSecond);
                Assert.NotNull(system.GetStory("intro"));
                Assert.False(new StorySystem().LoadFromFile("Tables/Broken"));
            }
        }
    }
}
