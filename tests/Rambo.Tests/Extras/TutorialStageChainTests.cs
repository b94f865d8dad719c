using haxe.lang;
using Rambo.Tests.SharedLogic;
using Xunit;

namespace Rambo.Tests.Extras
{
    public class TutorialStageChainTests
    {
        [Fact]
        public void SkippingAStageMovesToTheNextAndTheLastEndsTheTutorial()
        {
            var context = LogicFixture.Create();
            context.storage._set(new haxe.root.Array<object>(new object[] { "self", "tutorialStage" }), "stage9");

            LogicFixture.Execute(context, 1000, "skipTutorStage");
            Assert.Equal("stage10", Runtime.toString(LogicFixture.Get(context, "self", "tutorialStage")));

            LogicFixture.Execute(context, 2000, "skipTutorStage");
            Assert.Null(LogicFixture.Get(context, "self", "tutorialStage"));
            Assert.True(Runtime.toBool(LogicFixture.Get(context, "self", "tutorialStagesDone", "stage10")));
        }
    }
}
