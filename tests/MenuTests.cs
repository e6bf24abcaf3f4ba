using Xunit;

public class LevelSelectTests : GameTest
{
    [Fact]
    public void LockedLevelDoesNothingAndUnlockedLevelStartsItsRun()
    {
        Load("Menu");
        Run("click Level-0-1");
        Assert.Equal("Menu", UnityEngine.Host.CurrentScene);
        Run("click Level-0-0");
        Assert.Equal("Game", UnityEngine.Host.CurrentScene);
        Assert.Equal(0, Saved("GameMode"));
        Assert.Equal(0, Saved("Level"));
    }
}
