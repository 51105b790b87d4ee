/*
 * Schedules and spawns good and bad particles from a per-level database over a 90-second
 * countdown. Start picks the level's database, builds a spawn list in descending countdown order,
 * sizes the object pools from the summed particle counts and initializes the pooler. StartSpawn
 * runs a coroutine that converts the list into waits and, honouring pause, spawns each particle at
 * a random position inside the screen margins.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using Package;

public class SpawnGenerator : BaseMonoBehaviour
{
    #region Fields
    [System.Serializable]
    public class Settings
    {
        /// <summary>
        /// Base travel time served by GetPathSeconds; with randomExtraSpeed, each request adds a
        /// uniform offset within half of maxExtraSpeed, so 5 becomes anything from 4.5 to 5.5.
        /// </summary>
        [Range(2, 10)]
        public float particlePathSeconds = 5;
        public bool randomExtraSpeed, randomExtraWaitTimes;
    }
    public Settings settings;

    [System.Serializable]
    public class SpawnGeneratorOffsetClass
    {
        /// <summary>
        /// top sets minY as a share of the free height and bottom lowers maxY from it; with top 10
        /// and bottom 20 on 1000 free units, Y ranges from 100 to 800.
        /// </summary>
        [Header("Percentage distance from top of the screen"), Range(0, 100)]
        public int top;

        [Header("Percentage distance from bottom of the screen"), Range(0, 100)]
        public int bottom;
    }
    public SpawnGeneratorOffsetClass offsetPercentage;


    [System.Serializable]
    public class Repo
    {
        public RectTransform spawnRect;
        public LevelSpawnDatabase[] databases;
        [HideInInspector]
        public LevelSpawnDatabase database;
    }
    public Repo repo;



    /// <summary>
    /// One scheduled spawn: a particle type and a countdown time in seconds, where 90 is the start
    /// and smaller values come later.
    /// </summary>
    public class SpawnClass
    {
        public ParticleToSpawn.ParticleTypeEnum type;
        public float spawnTime;

        public SpawnClass(ParticleToSpawn.ParticleTypeEnum _type, float _spawnTime)
        {
            this.type = _type;
            this.spawnTime = _spawnTime;
        }
    }
    private SpawnClass[] spawns;



    /// <summary>
    /// Time percentage to randomize
    /// </summary>
    private readonly float maxExtraWaitTimes = 0.1f;

    /// <summary>
    /// Speed percentage to randomize
    /// </summary>
    private readonly float maxExtraSpeed = 1f;
    #endregion

    protected override void AddEvents()
    {
        base.AddEvents();
        EventManager.ServerPattern.AddEvent<int>(SpawnGeneratorTopics.GetTopPercentage, TopicType.Function);
        EventManager.ServerPattern.AddEvent(SpawnGeneratorTopics.StartSpawn, TopicType.Event);
        EventManager.ServerPattern.AddEvent<float>(SpawnGeneratorTopics.GetPathSeconds, TopicType.Function);
    }
    protected override void AddListeners()
    {
        base.AddListeners();
        EventManager.ServerPattern.AddListener<int>(SpawnGeneratorTopics.GetTopPercentage, delegate { return offsetPercentage.top; });
        EventManager.ServerPattern.AddListener(SpawnGeneratorTopics.StartSpawn, delegate { StartCoroutine(SpawnParticlesCO()); });
        EventManager.ServerPattern.AddListener<float>(SpawnGeneratorTopics.GetPathSeconds, delegate { return settings.randomExtraSpeed ? settings.particlePathSeconds + Random.Range(-(maxExtraSpeed / 2), (maxExtraSpeed / 2)) : settings.particlePathSeconds; });
    }

    private void Start()
    {
        LoadDatabase();
        InitializeSpawnsData();

        int badParticlesNumber = 0, goodParticlesNumber = 0;

        // The summed counts size each pool to hold as many objects as the level spawns of that
        // kind.
        for (int i = 0; i < repo.database.timeLapses.Length; i++)
        {
            badParticlesNumber += repo.database.timeLapses[i].badParticles;
            goodParticlesNumber += repo.database.timeLapses[i].goodParticles;
        }

        //BadParticleTag
        EventManager.ServerPattern.Invoke<ObjectPoolerTag, int>(ObjectPoolerTopics.SetPooledObjectSize, ObjectPoolerTag.BadParticle, badParticlesNumber);

        //GoodParticleTag
        EventManager.ServerPattern.Invoke<ObjectPoolerTag, int>(ObjectPoolerTopics.SetPooledObjectSize, ObjectPoolerTag.GoodParticle, goodParticlesNumber);

        EventManager.ServerPattern.Invoke(ObjectPoolerTopics.Initialize);
    }

    private void LoadDatabase()
    {
        // currentLevel is used directly as the array index, so databases needs one entry per
        // level, in level order.
        repo.database = repo.databases[EventManager.ServerPattern.Invoke<TemporaryData>(PlayerDataTopics.GetTemporaryData).currentLevel];

        if (repo.database == null)
        {
            Debug.LogError(GetType().Name + " cannot load database\n");
            return;
        }
    }
    private void InitializeSpawnsData()
    {
        spawns = GetSortedSpawnSeconds();

        if (spawns == null || spawns.Length == 0)
        {
            Debug.LogError("Error on spawn data generation\n");
            return;
        }
    }
    /// <summary>
    /// Calculate and sort sequence, returns an array sorted with ascending order
    /// </summary>
    private SpawnClass[] GetSortedSpawnSeconds()
    {
        List<SpawnClass> newList = new List<SpawnClass>();

        for (int i = 0; i < repo.database.timeLapses.Length; i++)
        {
            List<SpawnClass> classes = new List<SpawnClass>();

            // The 90 seconds are split evenly among lapses, and each kind's n particles get n+1
            // gaps so none falls on a boundary: with 3 lapses of 30 seconds, 2 bad particles in
            // lapse 1 land at 50 and 40.
            float timeLength = 90f / repo.database.timeLapses.Length;

            float spawnsLength = timeLength / (repo.database.timeLapses[i].badParticles + 1);

            for (int j = 0; j < repo.database.timeLapses[i].badParticles; j++) 
            {
                // Times count down from 90, each stage starting timeLength after the one before.
                classes.Add(new SpawnClass(ParticleToSpawn.ParticleTypeEnum.BadParticle, 90 - (i * timeLength) - (spawnsLength * (j + 1))));
            }

            spawnsLength = timeLength / (repo.database.timeLapses[i].goodParticles + 1);

            for (int j = 0; j < repo.database.timeLapses[i].goodParticles; j++)
            {
                classes.Add(new SpawnClass(ParticleToSpawn.ParticleTypeEnum.GoodParticle, 90 - (i * timeLength) - (spawnsLength * (j + 1))));
            }

            // Lapse i only covers times strictly inside its own slice below 90 minus i times
            // timeLength, so sorting each lapse and appending lapses in order keeps the whole
            // array descending.
            newList.AddRange(classes.OrderByDescending(_class => _class.spawnTime));
        }

        //returning ordered spawns
        return newList.ToArray();
    }
    /// <summary>
    /// Calculates waiting times between spawns
    /// </summary>
    private float[] CalculateWaitSpawnTimes()
    {
        float[] values = new float[spawns.Length];

        // The first wait runs from the countdown start to the first spawn; later waits are
        // differences between consecutive times.
        values[0] = 90 - spawns[0].spawnTime;

        // With maxExtraWaitTimes at 0.1, the jitter is uniform between -0.05 and 0.05 seconds and
        // applies only from the second wait on.
        float randomRange = System.Math.Abs(maxExtraWaitTimes) / 2;

        for (int i = 1; i < values.Length; i++)
        {
            values[i] = spawns[i - 1].spawnTime - spawns[i].spawnTime;

            if (settings.randomExtraWaitTimes)
            {
                values[i] += Random.Range(-randomRange, randomRange);
            }
        }

        return values;
    }


    private IEnumerator SpawnParticlesCO()
    {
        float[] waitArray = CalculateWaitSpawnTimes();

        // The timer resets after each spawn, so any overshoot past one wait is dropped rather than
        // carried into the next.
        float timer = 0;

        for (int i = 0; i < waitArray.Length; i++)
        {   
            while (timer < waitArray[i])
            {
                timer += Time.deltaTime;

                // While paused, the coroutine blocks until the pause topic reports false; that
                // frame's delta has already been counted.
                if (EventManager.ServerPattern.Invoke<bool>(PauseTopics.GetIsPausedValue))
                {
                    yield return new WaitWhile(delegate { return EventManager.ServerPattern.Invoke<bool>(PauseTopics.GetIsPausedValue); });
                }

                yield return null;
            }

            timer = 0;

            // A None tag is only logged, and the spawn request is still sent.
            ObjectPoolerTag currentTag = CustomLibrary.UtilitiesGen.EnumConverter<ObjectPoolerTag>(spawns[i].type);

            if (currentTag == ObjectPoolerTag.None)
            {
                Debug.LogError("Next object tag cannot be 'None'\n");
            }

            EventManager.ServerPattern.Invoke<ObjectPoolerTag, Vector2>(ObjectPoolerTopics.Spawn, currentTag, GetRandomSpawnPosition(currentTag));
        }
    }


    private Vector2 GetRandomSpawnPosition(ObjectPoolerTag _tag)
    {
        // The first pooled object's rect is subtracted from the reference resolution, so the
        // ranges span the reference size minus the object size.
        RectTransform lastTransform = EventManager.ServerPattern.Invoke<RectTransform, ObjectPoolerTag>(ObjectPoolerTopics.GetFirstObjectRect, _tag);

        if(lastTransform == null)
        {
            Debug.LogWarning("Last rect obj is null\n");
            return Vector3.zero;
        }

        //percentage of screen taken by panel
        float minX = (EventManager.ServerPattern.Invoke<Vector2>(CanvasTopics.GetReferenceResolution).x - lastTransform.rect.width) * /*PERCENTAGE*/ 0.10f;

        float maxX = (EventManager.ServerPattern.Invoke<Vector2>(CanvasTopics.GetReferenceResolution).x - lastTransform.rect.width) * /*PERCENTAGE*/ 0.90f;

        float minY = (EventManager.ServerPattern.Invoke<Vector2>(CanvasTopics.GetReferenceResolution).y - lastTransform.rect.height) * (offsetPercentage.top / /*PERCENTAGE*/ 100f);

        float maxY = (EventManager.ServerPattern.Invoke<Vector2>(CanvasTopics.GetReferenceResolution).y - lastTransform.rect.height) * (1 - offsetPercentage.bottom / /*PERCENTAGE*/ 100f);

        Debug.Log("Min width: " + minX + ", Max width: " + maxX + "\nMin height: " + minY + ", Max height: " + maxY);

        return new Vector2(Random.Range(minX, maxX), Random.Range(minY, maxY));
    }
}
