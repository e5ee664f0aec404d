/*
 * Checks the first screen after start: the round and zombies-left texts, the fixed labels, and 23
 * zombies named Zombie1 to Zombie23.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void TheGameStartsWithItsTextsAndRoundOne()
    {
        Game.Start();
        string screen = Game.Run("wait 1", "show");

        Assert.Contains("Round_Text: Round: 1", screen);
        Assert.Contains("Zombies_To_Kill_Text: Zombies left: 23", screen);
        Assert.Contains("Upgrade_ButtonText: Upgrades", screen);
        Assert.Equal("Resume", Game.Text("ResumeText").text);
        Assert.Equal("Electric", Game.Text("Skill1Name").text);
        Assert.Equal("Buy", Game.Text("Buy_ManaPotion_Label").text);
        Assert.Equal(Enumerable.Range(1, 23).Select(i => "Zombie" + i), Game.Zombies.Select(z => z.name));
        // Each zombie has a health bar under the spawner's HealthBars child, named
        // ZombieHealthBar1 to ZombieHealthBar23 in the same order.
        Transform bars = Game.Spawner.transform.FindChild("HealthBars");
        Assert.Equal(Enumerable.Range(1, 23).Select(i => "ZombieHealthBar" + i), Enumerable.Range(0, bars.childCount).Select(i => bars.GetChild(i).name));
    }
}
