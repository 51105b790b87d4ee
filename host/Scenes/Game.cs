using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Scene Game: the level's background, the pre-game tutorial, the game canvas with the countdown, score, dard,
    /// lives, enemy and Max, the pooled particles falling through the damage line, and the pause, game-over and
    /// level-completed panels. Canvas units, origin at the screen's centre.
    /// </summary>
    public static void Game()
    {
        Component canvas = Build.Ui("Canvas").transform;
        CanvasScaler scaler = canvas.gameObject.AddComponent<CanvasScaler>();
        scaler.referenceResolution = new Vector2(1080, 1920);
        Image background = Build.Image("Background", canvas);

        CanvasGroup game = Build.Group("GameCanvas", canvas);
        Text time = Build.Text("Time", game, "1:30");
        Text score = Build.Text("Score", game, "0");
        Image dard = Build.Image("Dard", game, "Dard");
        CanvasGroup dardGroup = dard.gameObject.AddComponent<CanvasGroup>();
        Image[] crosses = { Build.Image("Life1", game, "GreyCross"), Build.Image("Life2", game, "GreyCross"), Build.Image("Life3", game, "GreyCross") };
        Image enemy = Build.Image("Enemy", game);
        Image max = Build.Image("Max", game);
        Button pause = Build.Button("Pause", game);
        // Particles are placed from the screen's top-left corner, y downwards (ObjectPooler inverts it).
        Transform field = Build.Ui("Particles", game, -540, 960).transform;
        GameObject line = Build.Ui("DamageLine", game);
        RectTransform lineRect = Build.Image("Line", line.transform, "Line").rectTransform;

        CanvasGroup tutorial = Build.Group("Tutorial", canvas);
        Image tutorialImage = Build.Image("TutorialImage", tutorial);
        Text tutorialText = Build.Text("TutorialText", tutorial);
        Button tutorialNext = Build.Button("TutorialNext", tutorial);

        CanvasGroup pausePanel = Build.Group("PausePanel", canvas, 0);
        Button resume = Build.Button("Resume", pausePanel), restart = Build.Button("Restart", pausePanel), back = Build.Button("Back", pausePanel);

        CanvasGroup gameOver = Build.Group("GameOverPanel", canvas, 0);
        CanvasGroup choice = Build.Group("GameOverButtons", gameOver);
        Button goOn = Build.Button("Continue", choice), exit = Build.Button("Exit", choice);
        CanvasGroup confirm = Build.Group("ExitConfirm", gameOver, 0);
        Button yes = Build.Button("Yes", confirm), no = Build.Button("No", confirm);

        CanvasGroup completed = Build.Group("LevelCompletedPanel", canvas, 0);
        Text data = Build.Text("Counters", completed), total = Build.Text("FinalScore", completed);
        Button next = Build.Button("LevelNext", completed);

        GameObject managers = new GameObject("GameManagers");
        managers.AddComponent<CanvasManager>().Set("myCanvasScaler", scaler);
        managers.AddComponent<AllParticlesManager>().database = Build.Data<ParticleDatabase>("ParticleDatabase");
        managers.AddComponent<GameManager>().repo = new GameManager.Repo { gameCanvasGroup = game };
        managers.GetComponent<GameManager>().startWaitTime = .5f;
        managers.AddComponent<PreGameTutorialManager>().repo = new PreGameTutorialManager.Repo
        {
            database = Build.Data<PreGameTutorialDatabase>("PreGameTutorialDatabase"), tutorialImage = tutorialImage,
            tutorialText = tutorialText, canvasGroup = tutorial, nextBtn = tutorialNext,
            tutorialImageCanvasGroup = tutorialImage.gameObject.AddComponent<CanvasGroup>(),
            tutorialTextCanvasGroup = tutorialText.gameObject.AddComponent<CanvasGroup>()
        };
        managers.AddComponent<CountdownManager>().repo = new CountdownManager.Repo { timeText = time };
        SpawnGenerator spawner = managers.AddComponent<SpawnGenerator>();
        spawner.settings = new SpawnGenerator.Settings();
        spawner.offsetPercentage = new SpawnGenerator.SpawnGeneratorOffsetClass { top = 10, bottom = 60 };
        spawner.repo = new SpawnGenerator.Repo
        {
            databases = System.Array.ConvertAll(new[] { 0, 1, 2, 3, 4 }, _level => Build.Data<LevelSpawnDatabase>("SpawnLevelDatabase_" + _level))
        };
        managers.AddComponent<ObjectPooler>().pools = new List<CustomPool>
        {
            new CustomPool(ObjectPoolerTag.GoodParticle, Particle(ParticleToSpawn.ParticleTypeEnum.GoodParticle), field, 0),
            new CustomPool(ObjectPoolerTag.BadParticle, Particle(ParticleToSpawn.ParticleTypeEnum.BadParticle), field, 0)
        };
        managers.AddComponent<PathGenerator>();
        managers.AddComponent<ScoreManager>().scoreText = score;
        managers.AddComponent<DardManager>().repo = new DardManager.Repo { myImage = dard, myCanvasGroup = dardGroup, myRect = dard.rectTransform };
        managers.AddComponent<HpManager>().repo = new HpManager.Repo { redCross = Build.Sprite("RedCross"), greyCross = Build.Sprite("GreyCross"), crosses = crosses };
        managers.AddComponent<PauseManager>().repo = new PauseManager.Repo
        {
            pauseBtn = pause, pausePanelCanvasGroup = pausePanel, resumeBtn = resume, restartBtn = restart, backBtn = back
        };
        managers.AddComponent<GameOverManager>().repo = new GameOverManager.Repo
        {
            panelCanvasGroup = gameOver, buttonsCanvasGroup = choice, confirmCanvasGroup = confirm,
            continueBtn = goOn, exitBtn = exit, yesBtn = yes, noBtn = no
        };
        managers.AddComponent<LevelCompletedManager>().repo = new LevelCompletedManager.Repo { myCanvasGroup = completed, dataText = data, scoreText = total, nextBtn = next };
        GameBackgroundManager backgroundManager = managers.AddComponent<GameBackgroundManager>();
        backgroundManager.database = Build.Data<GameBackgroundDatabase>("GameBackgroundDatabase");
        backgroundManager.backgroundImage = background;
        managers.AddComponent<ParticleEnemySpriteManager>().myImage = enemy;
        managers.AddComponent<SpriteMaxOnGameSceneManager>().maxImage = max;

        // The collider's line is offset from the screen's centre: 80% down from the top, below where particles
        // appear and above where their path ends.
        EdgeCollider2D edge = line.AddComponent<EdgeCollider2D>();
        line.AddComponent<DamageLineManager>().Set("topPercentage", 80).repo = new DamageLineManager.Repo { lineCollider = edge, lineRect = lineRect };
    }

    /// <summary>
    /// The particle prefab, kept inactive: its image, a hidden explosion and floating feedback, and a collider.
    /// Pooled clones are named like "BadParticle (3)".
    /// </summary>
    static GameObject Particle(ParticleToSpawn.ParticleTypeEnum _type)
    {
        Image image = Build.Image(_type.ToString(), null);
        GameObject prefab = image.gameObject;
        prefab.tag = _type.ToString();
        prefab.AddComponent<BoxCollider2D>();
        Image explosion = Build.Image("Explosion", prefab.transform, "Explosion");
        explosion.transform.localScale = new Vector3(0, 0, 1);
        explosion.gameObject.SetActive(false);
        Text feedback = Build.Text("Feedback", prefab.transform);
        feedback.gameObject.SetActive(false);
        ParticleToSpawn particle = prefab.AddComponent<ParticleToSpawn>().Set("type", _type).Set("repo", new ParticleToSpawn.Repo
        {
            myRect = image.rectTransform, myImage = image,
            expolsionCanvasGroup = explosion.gameObject.AddComponent<CanvasGroup>(), explosionRectTransform = explosion.rectTransform,
            feedbackText = feedback, feedbackCanvasGroup = feedback.gameObject.AddComponent<CanvasGroup>()
        });
        particle.fadeTime = .5f;
        prefab.SetActive(false);
        return prefab;
    }
}
