/*
 * Each test loads a numbered scene through Play, sets static player state or spawner fields, then
 * advances frames with wait commands or by polling Until under a time limit in seconds. It then
 * checks the surviving objects, the printed sound lines, UI text or the stored high score.
 */
using UnityEngine;
using Xunit;
using static Play;

/// <summary>The rules and error paths that the jobs rest on.</summary>
public class Rules
{
    [Fact]
    public void ShotsPassThePlayerEndAtWallsAndAMissileHitsHarder() {
        Load(1);
        Shooting shooting = Find<Shooting>();
        GameObject bullet = Object.Instantiate(shooting.bulletPref, new Vector3(-7, 0, 0), Quaternion.identity);
        bullet.GetComponent<Rigidbody2D>().velocity = new Vector2(10, 0);
        // This unmoving second bullet lies in the first bullet's path at x -6; the first one must
        // still exist after 0.3 s.
        Object.Instantiate(shooting.bulletPref, new Vector3(-6, 0, 0), Quaternion.identity);
        Run("wait 0.3");
        Assert.True(bullet);
        Assert.True(Until(() => !bullet, 2));
        // Starting at x -7 with speed 10, the first bullet reaches about 9 after roughly 1.6 s,
        // inside the 0.3 s wait plus the 2 s limit.
        Assert.InRange(bullet.transform.position.x, 8.5f, 9.5f);
        Assert.Equal(Color.white, Find<CrossHairScript>().GetComponent<SpriteRenderer>().color);

        GameObject enemy = Object.Instantiate(Find<EnemySpawn>().enemy, new Vector3(2, 0, 0), Quaternion.identity);
        Run("mouse 2 0", "wait 0.1", "key Fire2");
        Assert.True(Until(() => !enemy, 2));
        Assert.Equal(new Color(0, 0.8f, 1, 1), Find<CrossHairScript>().GetComponent<SpriteRenderer>().color);
        Assert.Equal(1, PlayerStat.score);
    }

    [Fact]
    public void TheGameEndsOnceAndEscapeThenNoLongerPauses() {
        Load(1);
        PlayerMovement player = Find<PlayerMovement>();
        PlayerStat.hp = 1;
        // Two deaths from 1 hp leave hp at -1, yet each sound line must appear only once.
        player.PlayerDie();
        player.PlayerDie();
        Assert.Equal(-1, PlayerStat.hp);
        Run("wait 1.1", "key Escape");
        Assert.Equal((1, 1), (Count("sound: PlayerDeath"), Count("sound: LostLevel")));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void TheBossThresholdCountsFromTheScoreCarriedIn() {
        Load(1);
        // With 7 carried in and 2 kills needed, the threshold is 9: a score of 8 gives no boss,
        // and 9 does.
        PlayerStat.score = 7;
        Find<EnemySpawn>().killsToReleaseBoss = 2;
        Run("wait 0.1");
        PlayerStat.score = 8;
        Run("wait 0.1");
        Assert.False(Find<Boss01>());
        PlayerStat.score = 9;
        Run("wait 0.1");
        Assert.True(Find<Boss01>());
    }

    [Fact]
    public void TheAsteroidBossAtTheEdgeDropsItsPowerUpOnScreenWithoutScore() {
        Load(3);
        Find<AsteroidSpawn>().lvlTime = 0;
        // The boss is placed at x -15; once it is gone, the score must stay 0 and the power-up
        // must sit at (0, -1, 0).
        Find<BossAsteroid>().transform.position = new Vector3(-15, 0, 0);
        Assert.True(Until(() => !Find<BossAsteroid>(), 3));
        Run("wait 0.1");
        Assert.Equal(0, PlayerStat.score);
        Assert.Equal(new Vector3(0, -1, 0), Find<PowerUp>().transform.position);
    }

    [Fact]
    public void ATieKeepsTheHighScoreWithoutTheBanner() {
        Load(5);
        // Score and stored high score are both 6, so the banner text stays empty.
        PlayerPrefs.SetInt("HighScore", 6);
        PlayerStat.score = 6;
        CreditScoreScript credits = Find<CreditScoreScript>();
        Run("wait 3.5");
        Assert.Equal(("6", "6", ""), (credits.score.text, credits.highScore.text, credits.newHighScoreText.text));
        Assert.Equal(6, PlayerPrefs.GetInt("HighScore", 0));
    }

    [Fact]
    public void Level4WithNoEnemiesBringsTheBossAtOnce() {
        Load(4);
        Find<Lvl4_Spawn>().maxEnemiesx2 = 0;
        Run("wait 2.1");
        Assert.True(Find<EyeBoss>());
        Assert.Null(Find<EnemyMove>());
    }
}
