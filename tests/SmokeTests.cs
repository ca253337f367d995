using UnityEngine;
using Xunit;

public class SmokeTests : GameTest
{
    [Fact]
    public void NewPlayerWinsLevelOne()
    {
        Start();
        Wait(5.5f);
        PlayLevel();
        Wait(3);
        Assert.Equal("LEVEL 2", Text("GameFlow.levelText"));
    }
}
