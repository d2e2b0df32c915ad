/*
 * Each fact loads a scene by build index with Load, drives it with Run command strings (click,
 * wait, hold, release, key, axis, mouse), then checks static game state such as PlayerStat,
 * objects got through Find and First, and how often the stubs printed a line such as "sound: X" or
 * "quit". Until, Shoot and FlyTo report whether their condition came true, and the tests assert on
 * that. Several tests first lower a spawner's limits or a boss's health so that the scene reaches
 * its later stages within a few seconds of game time.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>One test a job, through the scenes as the example builds them.</summary>
public class Jobs
{
    [Fact]
    public void MainMenuPlaysAfterTheFadeAndQuits() {
        Load(0);
        PlayerStat.score = 7;
        PlayerStat.hp = 1;
        // The click must reset score and hp at once (7 and 1 become 0 and 5) and play StartGame a
        // single time, while the scene changes only after the fade: still 0 at 0.5 s, 1 by 1.0 s.
        Run("click PlayGame");
        Assert.Equal((0, 5), (PlayerStat.score, PlayerStat.hp));
        Assert.Equal(1, Count("sound: StartGame"));
        Run("wait 0.5");
        Assert.Equal(0, Scene);
        Run("wait 0.5");
        Assert.Equal(1, Scene);

        // A fresh load of the menu tests quitting; the stub's Quit both prints "quit" and raises
        // Engine.quit, so both are checked.
        Load(0);
        Run("click QuitGame");
        Assert.True(Engine.quit);
        Assert.Equal(1, Count("quit"));
    }

    [Fact]
    public void SettingsReachMixerScreenAndSavedScore() {
        Load(0);
        PlayerPrefs.SetInt("HighScore", 12);
        // SetVolume's -20 must reach the mixer unchanged under the exposed name volume, which is
        // what the stub's SetFloat prints.
        Run("click SetVolume -20", "click SetFullscreen false", "click ResetScore");
        Assert.Equal(1, Count("mixer: volume = -20"));
        Assert.Equal(1, Count("fullscreen: False"));
        // GetInt falls back to 0, so this passes whether ResetScore writes 0 or removes the key.
        Assert.Equal(0, PlayerPrefs.GetInt("HighScore", 0));
    }

    [Fact]
    public void AxesMoveThePlayerWhichTurnsTowardTheMouseUnderTheCrossHair() {
        Load(1);
        Run("mouse 5 3", "axis Horizontal 1", "wait 1", "axis Horizontal 0", "wait 0.1");
        Transform player = First("Player").transform;
        Assert.InRange(player.position.x, -0.3f, 0.3f);
        Vector2 toMouse = (new Vector2(5, 3) - (Vector2)player.position).normalized;
        Vector2 up = player.up;
        // The dot product of two unit vectors is the cosine of the angle between them, so a floor
        // of 0.999 allows about 2.6 degrees between the player's up and the direction to the
        // mouse.
        Assert.InRange(up.x * toMouse.x + up.y * toMouse.y, 0.999f, 1.001f);
        // The cross hair sits exactly on the mouse point because the stub camera's
        // ScreenToWorldPoint returns its input unchanged.
        Assert.Equal(new Vector2(5, 3), (Vector2)Find<CrossHairScript>().transform.position);
    }

    [Fact]
    public void Fire1ShootsAtFireRateAndFire2AChargedGuidedMissile() {
        Load(1);
        Run("hold Fire1", "wait 1", "release Fire1");
        // Holding Fire1 for one second must give exactly four shot sounds.
        Assert.Equal(4, Count("sound: PlayerShootBullet"));

        // Two presses in a row must fire only one missile, and that missile must be a Bullet with
        // guided set; the null-conditional skips objects without a Bullet.
        Run("key Fire2", "key Fire2");
        Assert.Equal(1, Count("sound: PlayerShootMissile"));
        Assert.Contains(Engine.Objects, go => go.GetComponent<Bullet>()?.guided == true);
        Image icon = Find<MissileUIScript>().missileIcon;
        Run("wait 1.5");
        // 1.5 s after firing, the icon must be roughly half full (0.45 to 0.6), and 3.1 s after
        // firing a new Fire2 press must fire a second missile.
        Assert.InRange(icon.fillAmount, 0.45f, 0.6f);
        Run("wait 1.6", "key Fire2");
        Assert.Equal(2, Count("sound: PlayerShootMissile"));

        GameObject enemy = Object.Instantiate(Find<EnemySpawn>().enemy, new Vector3(2, 0, 0), Quaternion.identity);
        SpriteRenderer crossHair = Find<CrossHairScript>().GetComponent<SpriteRenderer>();
        // Shoot must bring an enemy made from the spawner's prefab at (2, 0) below 60 health, and
        // aiming at it must have turned the cross hair red, (1, 0, 0, 1).
        Assert.True(Shoot(() => enemy, () => enemy.GetComponent<EnemyHealth>().health < 60, 3));
        Assert.Equal(new Color(1, 0, 0, 1), crossHair.color);
    }

    [Fact]
    public void Level1EnemiesDieUntilTheBossComesFiresAndDropsThePowerUp() {
        Load(1);
        PlayerStat.hp = 100;
        // Two kills instead of the scene's own count let the boss come within seconds; those two
        // kills must give a score of exactly 2.
        Find<EnemySpawn>().killsToReleaseBoss = 2;
        Assert.True(Until(() => First("Enemy"), 4));
        Assert.True(Shoot(() => First("Enemy"), () => PlayerStat.score == 2));
        Assert.True(Until(() => Find<Boss01>(), 1));
        Assert.False(EnemySpawn.spawnAllowed);
        Assert.True(Until(() => Find<Boss01BulletCollision>(), 12));
        Assert.Equal("Defeat boss", Find<HintsScript>().hint.text);
        Boss01 boss = Find<Boss01>();
        boss.health = 40;
        // Health 40 shortens the fight; the lambda hands Shoot null once the boss is destroyed,
        // since the stub's bool conversion treats a destroyed object as false.
        Assert.True(Shoot(() => boss ? boss.gameObject : null, () => !boss, 5));
        // Score 12 after 2 kills means the boss alone adds 10, and bossAlive must be cleared.
        Assert.Equal(12, PlayerStat.score);
        Assert.False(Boss01.bossAlive);
        Assert.True(Until(() => Find<PowerUp>(), 1));
        Assert.True(Until(() => Find<HintsScript>().hint.text == "", 1.1f));
    }

    [Fact]
    public void Level2OctopusesStopAndFireAndTheBossMissilesHomeOrEnd() {
        Load(2);
        PlayerStat.hp = 1000;
        Assert.True(Until(() => Find<OctopusEnemyMove>(), 3));
        Transform octopus = Find<OctopusEnemyMove>().transform;
        // After 14 s an octopus must have stopped about 5 units from the player (4.9 to 5.05) and
        // must have fired, since hp fell below 1000.
        Run("wait 14");
        Assert.InRange(Vector2.Distance(octopus.position, First("Player").transform.position), 4.9f, 5.05f);
        Assert.True(PlayerStat.hp < 1000);

        Load(2);
        // With no kills needed, a boss missile must appear within 8 s.
        Find<EnemySpawn>().killsToReleaseBoss = 0;
        Assert.True(Until(() => Find<BossMissile>(), 8));

        Load(2);
        GameObject prefab = Find<EnemySpawn>().bossPrefab.GetComponent<BossOctopusMove>().bossMissile;
        // The spawner is destroyed and the player's collider turned off, so nothing else appears
        // and the missile cannot end by hitting the player; only its own lifetime can remove it.
        Object.Destroy(Find<EnemySpawn>().gameObject);
        First("Player").GetComponent<Collider2D>().enabled = false;
        GameObject missile = Object.Instantiate(prefab, new Vector3(5, 3, 0), Quaternion.identity);
        Run("wait 3");
        Assert.InRange(Vector2.Distance(missile.transform.position, First("Player").transform.position), 0, 3);
        // The missile must close to within 3 units of the player by 3 s, still exist at 5.9 s and
        // be gone by 6.1 s, so its life ends between those two times.
        Run("wait 2.9");
        Assert.True(missile);
        Run("wait 0.2");
        Assert.False(missile);
    }

    [Fact]
    public void Level3AsteroidsScoreUntilLvlTimeThenThePowerUpComes() {
        Load(3);
        PlayerStat.hp = 1000;
        AsteroidSpawn spawn = Find<AsteroidSpawn>();
        // lvlTime 100 keeps the wave running for the whole test, and repeatDelay 0.2 makes rocks
        // come fast enough for all three tags to show within 6 s.
        spawn.lvlTime = 100;
        spawn.repeatDelay = 0.2f;
        Assert.True(Until(() => First("Asteroid1") && First("Asteroid2") && First("Asteroid3"), 6));
        Assert.True(AsteroidSpawn.asteroidSpawnAllowed);
        GameObject rock = null;
        // The assignment inside the lambda keeps the first Asteroid3 found moving left, with
        // negative x velocity, for the lines below.
        Assert.True(Until(() => rock = Engine.Objects.FirstOrDefault(go => go.CompareTag("Asteroid3") && go.GetComponent<Rigidbody2D>().velocity.x < 0), 1));
        // 59 damage alone must leave the rock alive, but one bullet made on top of it must then
        // destroy it and add 1 to the score.
        rock.GetComponent<Asteroid>().TakeDamage(59);
        Run("wait 0.02");
        Assert.True(rock);
        Object.Instantiate(Find<Shooting>().bulletPref, rock.transform.position, Quaternion.identity);
        Assert.True(Until(() => !rock, 0.1f));
        Assert.Equal(1, PlayerStat.score);

        // Ending the wave 0.5 s from now must clear asteroidSpawnAllowed within 1 s, and the
        // power-up must then show between 6.9 and 7.1 s later.
        spawn.lvlTime = Time.time + 0.5f;
        Assert.True(Until(() => !AsteroidSpawn.asteroidSpawnAllowed, 1));
        Run("wait 6.9");
        Assert.False(Find<PowerUp>());
        Run("wait 0.2");
        Assert.True(Find<PowerUp>());

        // 1500 damage must kill the asteroid boss, which drops a second power-up and raises the
        // score from 1 to 11.
        Find<BossAsteroid>().TakeDamage(1500);
        Run("wait 0.1");
        Assert.Equal(2, Engine.Objects.Count(go => go.GetComponent<PowerUp>()));
        Assert.Equal(11, PlayerStat.score);
    }

    [Fact]
    public void Level4EnemyPairsThenTheBossWhoseEyesFallFirst() {
        Load(4);
        PlayerStat.hp = 100;
        // With two as the limit, enemies come in pairs: 2 by 1.6 s and 4 by 4.6 s.
        Find<Lvl4_Spawn>().maxEnemiesx2 = 2;
        Run("wait 1.6");
        Assert.Equal(2, Engine.Objects.Count(go => go.CompareTag("Enemy")));
        Run("wait 3");
        Assert.Equal(4, Engine.Objects.Count(go => go.CompareTag("Enemy")));
        Assert.True(Shoot(() => First("Enemy"), () => !First("Enemy")));
        Assert.True(Until(() => Find<EyeBoss>(), 3));
        EyeBoss boss = Find<EyeBoss>();
        Text hint = Find<HintsScript>().hint;
        Assert.True(Until(() => EyeBossMovement.eyes == 3 && hint.text == "Destroy all eyes", 3));
        Run("wait 3");
        // 5000 damage must not kill the boss while its three eyes stand; only after every eye is
        // shot does the hint turn to Defeat boss.
        boss.TakeDamage(5000);
        Assert.True(boss);
        Assert.True(Shoot(() => First("Eye"), () => EyeBossMovement.eyes == 0));
        Assert.True(Until(() => hint.text == "Defeat boss", 4));
        // Health 20 keeps the last fight short; destroying the boss must clear eyeBossAlive and
        // bring the power-up and the closing hint.
        boss.health = 20;
        Assert.True(Shoot(() => boss ? boss.gameObject : null, () => !boss, 5));
        Assert.False(EyeBoss.eyeBossAlive);
        Assert.True(Until(() => Find<PowerUp>() && hint.text == "Congratulations", 2));
    }

    [Fact]
    public void PowerUpAddsHpThenTheLevelWonPanelCountsAndNextLevelLoads() {
        Load(3);
        PlayerStat.score = 3;
        // lvlTime 0 ends the asteroid wave at once so the power-up comes within 8 s; touching it
        // must raise hp from its starting 5 to 6.
        Find<AsteroidSpawn>().lvlTime = 0;
        Assert.True(Until(() => Find<PowerUp>(), 8));
        Assert.True(FlyTo(Find<PowerUp>().transform.position, () => PlayerStat.hp == 6));
        // With the axes zeroed, the won panel must not exist at 1.9 s and must exist by 2.1 s.
        Run("axis Horizontal 0", "axis Vertical 0", "wait 1.9");
        Assert.False(Find<LevelWonScript>());
        Run("wait 0.2");
        TextMeshProUGUI won = Find<LevelWonScript>().score;
        Assert.Equal(1, Count("sound: WinLevel"));
        Assert.False(PlayerStat.isAlive);
        Assert.True(Until(() => won.text == "3", 1));
        // Escape on the won panel must not pause: no PauseGame sound, and the cursor stays
        // visible.
        Run("key Escape", "key Escape");
        Assert.Equal((0, true), (Count("sound: PauseGame"), Cursor.visible));
        Run("click NextLevel", "wait 1");
        Assert.Equal(4, Scene);
    }

    [Fact]
    public void HudShowsScoreHpAndTheLevelHint() {
        Load(3);
        PlayerStat.score = 4;
        Find<AsteroidSpawn>().lvlTime = 2;
        Run("wait 1.1");
        HintsScript hints = Find<HintsScript>();
        Assert.Equal("Score: 4", Find<ScoreScript>().scoreText.text);
        Assert.Equal("X5", Find<HealthScript>().healthText.text);
        Assert.Equal("Survive the   asteroid wave", hints.hint.text);
        Assert.Equal(new Color(1, 0.75f, 0, 1), hints.mark.color);
        // The hint must still read at 8.5 s and be gone, with its mark fully transparent, by 8.7
        // s.
        Run("wait 7.4");
        Assert.Equal("Survive the   asteroid wave", hints.hint.text);
        Run("wait 0.2");
        Assert.Equal("", hints.hint.text);
        Assert.Equal(0, hints.mark.color.a);
    }

    [Fact]
    public void HitsCostHpTheLastEndsTheGameAndRetryOrMenuFollow() {
        Load(1);
        PlayerStat.hp = 2;
        PlayerStat.score = 9;
        // Each copy of the boss bullet prefab made at the origin must cost 1 hp: 2 to 1, then
        // death.
        GameObject bullet = Find<EnemySpawn>().bossPrefab.GetComponent<Boss01Movement>().bossBullet;
        Object.Instantiate(bullet, new Vector3(0, 0, 0), Quaternion.identity);
        Assert.True(Until(() => PlayerStat.hp == 1, 1));
        Assert.True(PlayerStat.isAlive);
        Object.Instantiate(bullet, new Vector3(0, 0, 0), Quaternion.identity);
        Assert.True(Until(() => !PlayerStat.isAlive, 1));
        // After the last hit the player must be gone within 0.1 s and LostLevel must sound once; a
        // second later the game-over screen shows the score 9 and the HUD score is gone.
        Run("wait 0.1");
        Assert.False(First("Player"));
        Assert.Equal(1, Count("sound: LostLevel"));
        Run("wait 1");
        Assert.Equal("9", Find<GameOverScript>().score.text);
        Assert.False(Find<ScoreScript>());
        Run("click Retry", "wait 1");
        Assert.Equal((1, 5, 0), (Scene, PlayerStat.hp, PlayerStat.score));

        // Two direct PlayerDie calls, the second with hp set to 1, must end the game again so that
        // LoadMenu is there to click.
        First("Player").GetComponent<PlayerMovement>().PlayerDie();
        PlayerStat.hp = 1;
        First("Player").GetComponent<PlayerMovement>().PlayerDie();
        Run("wait 1.1", "click LoadMenu", "wait 1");
        Assert.Equal(0, Scene);
    }

    [Fact]
    public void EscapePausesTimeAndFiringUntilEscapeAgain() {
        Load(1);
        Run("key Escape", "hold Fire1", "wait 0.5");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, Count("sound: PlayerShootBullet"));
        Assert.Contains(Engine.Objects, go => go.name == "PauseMenu");
        Run("release Fire1", "key Escape");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, Count("sound: UnPauseGame"));
        Assert.DoesNotContain(Engine.Objects, go => go.name == "PauseMenu");

        PlayerStat.hp = 2;
        Run("key Escape", "click PauseMenuRetry", "wait 1");
        // Retry from the pause menu must bring time scale back to 1 in the new scene as well as
        // hp, so the pause does not carry over.
        Assert.Equal((1, 5, 1f), (Scene, PlayerStat.hp, Time.timeScale));
        Run("key Escape", "click PauseMenuLoadMenu", "wait 1");
        Assert.Equal((0, 1f), (Scene, Time.timeScale));
    }

    [Fact]
    public void CreditsCountUpAndSaveAHigherScore() {
        Load(5);
        PlayerPrefs.SetInt("HighScore", 5);
        PlayerStat.score = 8;
        CreditScoreScript credits = Find<CreditScoreScript>();
        // The credits must show 0 for both scores at 2.9 s, announce the new high score by 3.1 s
        // and reach 8 by 3.4 s, saving 8 because it beats 5.
        Run("wait 2.9");
        Assert.Equal(("0", "0"), (credits.score.text, credits.highScore.text));
        Run("wait 0.2");
        Assert.Equal("NEW HIGH SCORE", credits.newHighScoreText.text);
        Run("wait 0.3");
        Assert.Equal(("8", "8"), (credits.score.text, credits.highScore.text));
        Assert.Equal(8, PlayerPrefs.GetInt("HighScore", 0));
        Run("click Menu", "wait 1");
        Assert.Equal(0, Scene);
    }

    [Fact]
    public void AudioManagerPlaysStopsWarnsAndOneIsKept() {
        Load(0);
        AudioManager audio = Find<AudioManager>();
        audio.Play("Button");
        audio.Stop("Button");
        audio.Play("Nope");
        // Lines are trimmed so that a Windows line end leaves no trailing carriage return; the
        // unknown name must give a warning, not a sound.
        Assert.Equal(new[] { "sound: Button", "sound stopped: Button", "Sound:Nope not found!" }, Out.Trim().Split('\n').Select(l => l.Trim()));
        Run("click PlayGame", "wait 1.1");
        Assert.Equal(1, Scene);
        // The kept AudioManager must be the same instance after the scene change, and no second
        // one may exist.
        Assert.Same(audio, Find<AudioManager>());
        Assert.Single(Engine.Objects, go => go.GetComponent<AudioManager>());
    }

    [Fact]
    public void ScenesFadeInOnLoadAndOutBeforeALoad() {
        Load(0);
        Image fader = Find<SceneFader>().img;
        Run("wait 0.4");
        Assert.InRange(fader.color.a, 0.4f, 0.6f);
        Run("wait 0.5");
        Assert.Equal(0, fader.color.a);
        Run("click PlayGame", "wait 0.4");
        // On a click the fader darkens again: about half at 0.4 s while the menu is still loaded,
        // with the new scene in place by 0.8 s.
        Assert.InRange(fader.color.a, 0.4f, 0.6f);
        Assert.Equal(0, Scene);
        Run("wait 0.4");
        Assert.Equal(1, Scene);
        // The new scene's fader is looked up again and must start opaque; precision 1 compares
        // after rounding to one decimal, so 0.96 passes.
        Assert.Equal(1, Find<SceneFader>().img.color.a, 1);
    }
}
