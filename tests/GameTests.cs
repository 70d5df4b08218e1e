using UnityEngine;
using Xunit;

// The engine's state is static, so every test lives in this one class and none runs beside another.
public class GameTests
{
    public GameTests()
    {
        GAMEStates.ispauseActive = false;
        Program.Boot();
    }

    static void Run(params string[] commands)
    {
        foreach (string c in commands)
            Assert.True(Program.Run(c), c);
    }

    [Fact]
    public void ReleaseOnPlayOpensLevelSelect()
    {
        Run("down 0 2", "up 0 2");
        Assert.Equal("LevelsScene", Application.loadedLevelName);
    }
}
