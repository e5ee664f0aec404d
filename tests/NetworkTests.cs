/*
 * Checks the game started with Game.Start(1): held W, A, S and D move the local player, Space
 * spawns one Bullet that advances 10.8 units in a second and is then destroyed, and two Space
 * presses give two bullets.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class NetworkTests
{
    [Fact]
    public void WasdMovesTheLocalPlayerAndSpaceShootsABulletThatTheServerMoves()
    {
        Game.Start(1);
        Transform player = Game.Player.transform;
        Game.Run("key W 50", "key D 50", "wait 0.02");
        Assert.True(Vector3.Distance(player.position, new Vector3(3f, 0f, 3f)) < 0.01f);
        Input.SetKey(KeyCode.S, true);
        Input.SetKey(KeyCode.A, true);
        Game.Run("wait 1");
        Input.SetKey(KeyCode.S, false);
        Input.SetKey(KeyCode.A, false);
        Game.Run("wait 0.02");
        // Holding S and A for a second carries the player back 3 units from (3, 0, 3), measured to
        // 2 decimal places.
        Assert.Equal(3f, Vector3.Distance(player.position, new Vector3(3f, 0f, 3f)), 2);

        Game.Run("key Space 5");
        Bullet bullet = Object.FindObjectsOfType<Bullet>().Single();
        Game.Run("wait 1");
        Assert.True(Vector3.Distance(bullet.transform.position, player.position + Vector3.forward * 10.8f) < 0.01f);
        Game.Run("wait 1");
        Assert.False(bullet);

        Game.Run("key W 2", "key Space", "key Space", "wait 0.02");
        Assert.Equal(2, Object.FindObjectsOfType<Bullet>().Length);
    }
}
