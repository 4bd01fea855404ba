using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    [Fact]
    public void Menu()
    {
        Host.Start();
        Host.Do("run 1");
        Assert.True(Scenes.panels[0].activeSelf);
    }
}
