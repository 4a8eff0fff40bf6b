using BRAVANIA;
using UnityEngine;
using Xunit;

namespace Game.Tests.ClientJobs
{
    [Collection("Core")]
    public class StoryTests
    {
        [Fact]
        public void B11_A_cutscene_chat_plays_its_story_line_and_resumes_the_sequence_on_the_click_that_ends_it()
        {
            using (JobWorld w = new JobWorld())
            {
                // What the level holds: the main camera (the host made the UI camera under UI Root).
                new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
                // Stories partly loaded: each named story is read when it is first played.
                w.World.Write("Stories.txt", string.Join("\r\n", "StorySystem\tbegin", "\tnumWordPerSecond\t100",
                    "Story\tbegin", "\tname\tintro", "\tGroup\tbegin", "\t\tTrace\tbegin", "\t\t\tLineEvent\tbegin",
                    "\t\t\t\tspeakerName\tHero", "\t\t\t\tline\tWell met", "\t\t\tLineEvent\tend",
                    "\t\tTrace\tend", "\tGroup\tend", "Story\tend", "StorySystem\tend"));
                Assert.True(StoryPlayer.Instance.Init());

                GameObject oCut = new GameObject("CutScene");
                USSequencer oSequence = oCut.AddComponent<USSequencer>();
                CutScene oCutScene = oCut.AddComponent<CutScene>();
                oCutScene.sequenceToPlay = oSequence;
                oCutScene.Chats = new[] { "intro" };
                w.Frames(2);
                Assert.True(oSequence.IsPlaying);

                oCutScene.OnPlayChat();
                Assert.False(oSequence.IsPlaying);
                Assert.False(StoryPlayer.Instance.Play("intro", false));
                w.Frames(10);
                GameObject oStory = GameObject.Find("UI_Story(Clone)");
                Assert.Equal("Hero", JobWorld.Label(oStory, "Foreground/Dialog/NPC_01/Textwidget/title/text"));
                Assert.Equal("Well met", JobWorld.Label(oStory, "Foreground/Dialog/NPC_01/Textwidget/Text"));

                UICamera.Notify(oStory.transform.Find("ClickableArea").gameObject, "OnClick", null);
                w.Frames(5);
                Assert.False(StoryPlayer.Instance.IsPlaying());
                Assert.True(oSequence.IsPlaying);
                Assert.Null(Engine.LastException);
            }
        }
    }
}
