using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void GameStartsWithTheHudTextsAndRoundOne()
    {
        Game.Start();
        string screen = Game.Run("wait 1", "show");

        Assert.Contains("Round_Text: Round: 1", screen);
        Assert.Contains("Zombies_To_Kill_Text: Zombies left: 23", screen);
        Assert.Contains("Upgrade_ButtonText: Upgrades", screen);
        Assert.Equal(Enumerable.Range(1, 23).Select(i => "Zombie" + i), Game.Zombies.Select(z => z.name));
        Transform bars = Game.Spawner.transform.FindChild("HealthBars");
        Assert.Equal(23, bars.childCount);
        Assert.Equal("ZombieHealthBar1", bars.GetChild(0).name);
    }
}
