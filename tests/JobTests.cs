// One short test a job of the game (../shared/jobs.md), through the game's scripts wired as a level
// wires them.
using System;
using UnityEngine;
using Xunit;

public class JobTests : SceneTest
{
    [Fact]
    public void Job05_FireAShell()
    {
        Level level = Basic(1, 25);
        Enemy enemy = level.enemies[0];
        Follow camera = Level.Part("Camera", null, 5, 3).AddComponent<Follow>();
        camera.bullet = level.shell.gameObject;
        camera.pos1 = camera.pos2 = level.player.transform;
        Level.Part("FollowTarget", null, 0, 0, "Follow");
        level.Frame();
        level.Aim(enemy.transform.position);
        level.player.Shoot();
        level.Frame();

        Transform shell = level.shell.transform;
        Vector2 velocity = shell.GetComponent<Rigidbody2D>().velocity;
        Vector3 barrel = level.player.posShootE_Dir.position - level.player.posShoot.position;
        Assert.Equal(24, level.player.valueBullet);
        Assert.True(Vector2.Distance(shell.position, level.player.posShoot.position) < 0.5f);
        Assert.Equal(Math.Atan2(barrel.y, barrel.x), Math.Atan2(velocity.y, velocity.x), 1);
        Assert.Equal(Math.Atan2(velocity.y, velocity.x) * 180 / Math.PI, shell.eulerAngles.z, 1);
        for (int n = 0; n < 150 && enemy.currentHealth == 100; n++) level.Frame();
        Assert.Equal(shell.position.y, camera.transform.position.y, 3);
        Assert.Equal(5, camera.transform.position.x);
        Assert.Equal(80, enemy.currentHealth);

        level.Run(1);
        Assert.False(shell.gameObject.activeSelf);
        Assert.Equal(level.player.posShoot.position.x, shell.position.x, 3);
        Assert.Equal(24, level.player.out_bullet);
        level.player.Shoot();
        Assert.Equal(23, level.player.valueBullet);
    }
}
