// Plays Unity's part: builds the game's six scenes in code, in build order, from the game's own
// classes. Art and sound clips are blank placeholders. The screen spans about x -9..9, y -5..5.
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// These are the names of the clips that Common gives every scene's AudioManager, the menu and
    /// the credits included.
    /// </summary>
    static readonly string[] sounds = {
        "StartGame", "Button", "PauseGame", "UnPauseGame", "LostLevel", "WinLevel", "PlayerShootBullet",
        "PlayerShootMissile", "PlayerDeath", "EnemyDeath", "BossDeath", "AsteroidDeath", "EnemyBulletExplosion",
        "EnemyMissileExplosion" };

    /// <summary>
    /// Level() sets these afresh, and Shot, EnemyBullet, Chaser, Boss01 and the level builders read
    /// them. Level() must run first in each level, or those prefabs get the previous scene's
    /// objects or null.
    /// </summary>
    static GameObject effect, powerUp;

    /// <summary>
    /// The key is the build index, so Engine.Start(0) in Program builds Menu.
    /// </summary>
    public static void Register() {
        Engine.scenes[0] = Menu;
        Engine.scenes[1] = Level1;
        Engine.scenes[2] = Level2;
        Engine.scenes[3] = Level3;
        Engine.scenes[4] = Level4;
        Engine.scenes[5] = Credits;
    }

    /// <summary>
    /// The tag defaults to "Untagged", the one value that Program.Show leaves out.
    /// </summary>
    static GameObject Obj(string name, float x = 0, float y = 0, string tag = "Untagged", Transform parent = null) {
        var go = new GameObject(name) { tag = tag };
        go.transform.position = new Vector3(x, y, 0);
        go.transform.parent = parent;
        return go;
    }

    /// <summary>
    /// The box is square with side size. Callers that need another shape overwrite size on the
    /// returned collider, as the walls do.
    /// </summary>
    static T Box<T>(GameObject go, float size, bool trigger) where T : Collider2D, new() {
        T c = go.AddComponent<T>();
        c.size = new Vector2(size, size);
        c.isTrigger = trigger;
        return c;
    }

    static Text Label(string name, Transform parent, string text = "") {
        Text t = Obj(name, parent: parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static TextMeshProUGUI Tmp(string name, Transform parent = null) => Obj(name, parent: parent).AddComponent<TextMeshProUGUI>();

    /// <summary>
    /// There is one point per y at the shared x. Points(12, -3, 0, 3) gives (12,-3), (12,0) and
    /// (12,3).
    /// </summary>
    static Transform[] Points(float x, params float[] ys) => ys.Select(y => Obj("SpawnPoint", x, y).transform).ToArray();

    /// <summary>
    /// The camera carries the MainCamera tag so that Camera.main finds it, which PlayerMovement
    /// needs to turn the mouse position into world space.
    /// </summary>
    static SceneFader Common() {
        Obj("Main Camera", tag: "MainCamera").AddComponent<Camera>();
        AudioManager audio = Obj("AudioManager").AddComponent<AudioManager>();
        audio.mixer = new AudioMixerGroup { name = "Master" };
        audio.sounds = sounds.Select(n => new Sound { name = n, clip = new AudioClip { name = n }, volume = 1 }).ToArray();
        SceneFader fader = Obj("Fader").AddComponent<SceneFader>();
        fader.img = fader.gameObject.AddComponent<Image>();
        // The fade curve is linear, 0 at time 0 and 1 at time 1.
        fader.curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
        return fader;
    }

    static void Menu() {
        SceneFader fader = Common();
        Obj("MainMenu").AddComponent<MainMenuScript>().sceneFader = fader;
        Obj("Settings").AddComponent<SettingsScript>().audioMixer = new AudioMixer { name = "Mixer" };
    }

    static void Credits() {
        SceneFader fader = Common();
        CreditScoreScript credits = Obj("Credits").AddComponent<CreditScoreScript>();
        credits.score = Tmp("Score");
        credits.highScore = Tmp("HighScore");
        credits.newHighScoreText = Tmp("NewHighScore");
        Obj("MainMenu").AddComponent<MainMenuScript>().sceneFader = fader;
    }

    // What every level holds: player, crosshair, GameManager with its panels and HUD, the power-up,
    // BossMovePos, walls and the Destroy triggers beyond them.
    static void Level() {
        SceneFader fader = Common();
        // This one blank prefab serves as every hit, death, explosion and power-up effect below.
        effect = Engine.Prefab(Obj("Effect"));
        // With s at -1 and then 1, solid walls stand at x ±9.5 (1 by 11) and y ±5.5 (20 by 1)
        // around the screen. Trigger "Destroy" strips stand further out at x ±20 and y ±12. Bullet
        // ends itself on either tag.
        foreach (float s in new[] { -1f, 1f }) {
            Box<BoxCollider2D>(Obj("Wall", 9.5f * s, 0, "Wall"), 1, false).size = new Vector2(1, 11);
            Box<BoxCollider2D>(Obj("Wall", 0, 5.5f * s, "Wall"), 1, false).size = new Vector2(20, 1);
            Box<BoxCollider2D>(Obj("Destroy", 20 * s, 0, "Destroy"), 1, true).size = new Vector2(3, 40);
            Box<BoxCollider2D>(Obj("Destroy", 0, 12 * s, "Destroy"), 1, true).size = new Vector2(60, 3);
        }
        Obj("BossMovePos", 6, 0, "BossMovePos");

        // The player starts left of centre at (-5, 0) with a solid unit box. Its Rigidbody2D is
        // what lets trigger shots and pickups register against it.
        GameObject player = Obj("Player", -5, 0, "Player");
        PlayerMovement move = player.AddComponent<PlayerMovement>();
        move.rb = player.AddComponent<Rigidbody2D>();
        move.deathEffect = effect;
        Box<BoxCollider2D>(player, 1, false);
        player.AddComponent<PlayerStat>();
        Shooting shooting = player.AddComponent<Shooting>();
        // The fire point is a child placed 0.6 above the player.
        shooting.firePoint = Obj("FirePoint", -5, 0.6f, parent: player.transform).transform;
        // A plain bullet deals 20 damage; a guided missile deals 100.
        shooting.bulletPref = Shot("Bullet", 20, false);
        shooting.missilePref = Shot("Missile", 100, true);

        GameObject crossHair = Obj("CrossHair");
        crossHair.AddComponent<SpriteRenderer>();
        crossHair.AddComponent<CrossHairScript>();

        GameManager gm = Obj("GameManager").AddComponent<GameManager>();
        gm.sceneFader = fader;
        gm.crossHair = crossHair;
        gm.gameOverUI = Obj("GameOverPanel");
        gm.gameOverUI.AddComponent<GameOverScript>().score = Tmp("GameOverScore", gm.gameOverUI.transform);
        gm.levelWonUI = Obj("LevelWonPanel");
        gm.levelWonUI.AddComponent<LevelWonScript>().score = Tmp("LevelWonScore", gm.levelWonUI.transform);
        gm.pauseMenuUI = Obj("PauseMenu");
        Label("Paused", gm.pauseMenuUI.transform, "PAUSED");
        // The panels start inactive, and their children with them, so Engine skips them in
        // Objects, Awaken and every message until something activates them.
        foreach (GameObject panel in new[] { gm.gameOverUI, gm.levelWonUI, gm.pauseMenuUI }) panel.SetActive(false);

        GameObject hud = Obj("HUD");
        hud.AddComponent<ScoreScript>().scoreText = Label("Score", hud.transform);
        hud.AddComponent<HealthScript>().healthText = Label("Health", hud.transform);
        // The missile icon is an Image, whose fill and alpha Program.Show prints.
        hud.AddComponent<MissileUIScript>().missileIcon = Obj("MissileIcon", parent: hud.transform).AddComponent<Image>();
        HintsScript hints = hud.AddComponent<HintsScript>();
        hints.hint = Label("Hint", hud.transform);
        hints.mark = Label("Mark", hud.transform, "!");
        // The HUD is the only entry in this array.
        gm.playerUIElement = new[] { hud };

        // The power-up is built in the scene and then made a prefab at the end, so it is never
        // live itself. Only the copies that bosses and AsteroidSpawn instantiate appear, with
        // trigger boxes that touch the player's rigidbody.
        powerUp = Obj("PowerUp", tag: "PowerUp");
        PowerUp pu = powerUp.AddComponent<PowerUp>();
        pu.spawnPoint = Obj("PowerUpSpawnPoint", 0, -1).transform;
        // The big and small particles are the same blank effect.
        pu.powerUpParticle = pu.smolPowerUpParticle = effect;
        Box<BoxCollider2D>(powerUp, 1, true);
        Engine.Prefab(powerUp);
    }

    /// <summary>
    /// A shot has a Rigidbody2D and a 0.3 trigger box. Those two are what let it touch enemy
    /// colliders that lack a rigidbody, such as the eyes and the walls.
    /// </summary>
    static GameObject Shot(string name, int damage, bool guided) {
        GameObject go = Obj(name);
        Bullet shot = go.AddComponent<Bullet>();
        shot.damage = damage;
        shot.guided = guided;
        shot.hitEffect = effect;
        go.AddComponent<Rigidbody2D>();
        Box<BoxCollider2D>(go, 0.3f, true);
        return Engine.Prefab(go);
    }

    /// <summary>
    /// An enemy bullet has no Rigidbody2D, so it can only touch colliders on objects that have one,
    /// such as the player.
    /// </summary>
    static GameObject EnemyBullet() {
        GameObject go = Obj("EnemyBullet");
        go.AddComponent<Boss01BulletCollision>().bulletDestroyEffect = effect;
        Box<BoxCollider2D>(go, 0.3f, true);
        return Engine.Prefab(go);
    }

    /// <summary>
    /// Chasers are built at (12, 0), beyond the right wall, with a unit capsule trigger that
    /// EnemyMove keeps as cc.
    /// </summary>
    static GameObject Chaser() {
        GameObject go = Obj("Enemy", 12, 0, "Enemy");
        EnemyMove move = go.AddComponent<EnemyMove>();
        move.cc = Box<CapsuleCollider2D>(go, 1, true);
        move.rb = go.AddComponent<Rigidbody2D>();
        move.animator = go.AddComponent<Animator>();
        go.AddComponent<EnemyHealth>().deathEffect = effect;
        return Engine.Prefab(go);
    }

    /// <summary>
    /// Both the level 1 and level 2 bosses get this health component, so each death drops a copy of
    /// the level's power-up.
    /// </summary>
    static GameObject Boss01(GameObject go) {
        Boss01 boss = go.AddComponent<Boss01>();
        boss.deathEffect = effect;
        boss.powerUp = powerUp;
        return Engine.Prefab(go);
    }

    static void Level1() {
        Level();
        EnemySpawn spawn = Obj("EnemySpawn").AddComponent<EnemySpawn>();
        // There are five points in all: three at x 12 and two at x -12, both outside the walls.
        spawn.spawnPoints = Points(12, -3, 0, 3).Concat(Points(-12, -3, 3)).ToArray();
        spawn.enemy = Chaser();
        spawn.bossSpawnPoint = Obj("BossSpawnPoint", 12, 0).transform;
        // The boss is built live and made a prefab by Boss01 below. EnemySpawn brings in its
        // copies.
        GameObject boss = Obj("Boss01", 12, 0, "Enemy");
        Box<PolygonCollider2D>(boss, 3, true);
        Boss01Movement move = boss.AddComponent<Boss01Movement>();
        move.rb = boss.AddComponent<Rigidbody2D>();
        move.animator = boss.AddComponent<Animator>();
        move.bossBullet = EnemyBullet();
        spawn.bossPrefab = Boss01(boss);
    }

    static void Level2() {
        Level();
        EnemySpawn spawn = Obj("EnemySpawn").AddComponent<EnemySpawn>();
        spawn.spawnPoints = Points(12, -3, 0, 3);
        GameObject enemy = Obj("Octopus", 12, 0, "Enemy");
        OctopusEnemyMove octopus = enemy.AddComponent<OctopusEnemyMove>();
        octopus.cc = Box<CapsuleCollider2D>(enemy, 1, true);
        octopus.rb = enemy.AddComponent<Rigidbody2D>();
        octopus.octopusBullet = EnemyBullet();
        enemy.AddComponent<EnemyHealth>().deathEffect = effect;
        spawn.enemy = Engine.Prefab(enemy);
        spawn.bossSpawnPoint = Obj("BossSpawnPoint", 12, 0).transform;

        GameObject boss = Obj("BossOctopus", 12, 0, "Enemy");
        // This boss's polygon is solid, not a trigger. Its rigidbody still lets the player's
        // trigger shots touch it.
        Box<PolygonCollider2D>(boss, 3, false);
        BossOctopusMove move = boss.AddComponent<BossOctopusMove>();
        move.rb = boss.AddComponent<Rigidbody2D>();
        move.missileFirePoint = Obj("MissileFirePoint", 10.5f, 0, parent: boss.transform).transform;
        // The missile's tag is how other code can tell it apart. Its rigidbody and trigger box let
        // it touch the player.
        GameObject missile = Obj("BossMissile", tag: "BossMissile");
        missile.AddComponent<Rigidbody2D>();
        missile.AddComponent<BossMissile>().explosionEffect = effect;
        Box<BoxCollider2D>(missile, 0.4f, true);
        move.bossMissile = Engine.Prefab(missile);
        spawn.bossPrefab = Boss01(boss);
    }

    static void Level3() {
        Level();
        AsteroidSpawn spawn = Obj("AsteroidSpawn").AddComponent<AsteroidSpawn>();
        // There are five points at x 12, from y -4 to 4 in steps of 2.
        spawn.spawnPoints = Points(12, -4, -2, 0, 2, 4);
        spawn.powerUpPos = Obj("PowerUpPos", 3, -1).transform;
        spawn.powerUp = powerUp;
        spawn.powerUpEffect = effect;
        // The three asteroid prefabs differ only in their tags, Asteroid1 to Asteroid3.
        spawn.asteroids = new[] { "Asteroid1", "Asteroid2", "Asteroid3" }.Select(tag => {
            GameObject go = Obj("Asteroid", tag: tag);
            go.AddComponent<Asteroid>().destroyEffect = effect;
            go.AddComponent<Rigidbody2D>();
            Box<BoxCollider2D>(go, 2, true);
            return Engine.Prefab(go);
        }).ToArray();

        // Unlike the other bosses, this one is never made a prefab. It stays live from scene load
        // at (16, 0), right of the right wall.
        GameObject boss = Obj("BossAsteroid", 16, 0, "Enemy");
        boss.AddComponent<BossAsteroid>().powerUp = powerUp;
        boss.AddComponent<Rigidbody2D>();
        Box<BoxCollider2D>(boss, 4, true);
    }

    static void Level4() {
        Level();
        Lvl4_Spawn spawn = Obj("Lvl4_Spawn").AddComponent<Lvl4_Spawn>();
        spawn.spawnPoints = new[] { Obj("SpawnPoint", 12, 2).transform, Obj("SpawnPoint", 12, -2).transform };
        spawn.bossSpawnPoint = Obj("BossSpawnPoint", 12, 0).transform;
        spawn.enemy = Chaser();

        GameObject boss = Obj("EyeBoss", 12, 0, "Enemy");
        boss.AddComponent<EyeBossMovement>();
        boss.AddComponent<Rigidbody2D>();
        Box<PolygonCollider2D>(boss, 3, true);
        EyeBoss eyeBoss = boss.AddComponent<EyeBoss>();
        eyeBoss.deathEffect = effect;
        eyeBoss.powerUp = powerUp;
        // Three eyes tagged "Eye" are children at y -1, 0 and 1. EyeBossMovement counts them each
        // frame, and EyeBoss ignores damage while the count is above zero. Each eye has its own
        // 60-health EnemyHealth, and its kill adds 1 to score.
        foreach (float y in new[] { -1f, 0f, 1f }) {
            GameObject eye = Obj("Eye", 10.8f, y, "Eye", boss.transform);
            eye.AddComponent<EnemyHealth>().deathEffect = effect;
            Box<CapsuleCollider2D>(eye, 0.6f, true);
        }
        // Prefab recurses over children, so the eyes leave the scene too. Instantiate copies them
        // with the boss.
        spawn.boss = Engine.Prefab(boss);
    }
}
