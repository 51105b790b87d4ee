/*
 * Keeps reusable GameObject instances per ObjectPoolerTag, so objects are shown and hidden instead
 * of created and destroyed. Init turns the CustomPool entries in pools into queues of inactive
 * instances. Those entries come from the inspector or from the Add topic. Spawn dequeues an
 * instance, positions it and activates it, and Hide puts it back inactive. Init must run before
 * Spawn, Hide or GetFirstObjectRect, which all read the dictionary it builds. Add and
 * SetPooledObjectSize only edit the list, so their changes take effect at the next Init.
 */
using System.Collections.Generic;
using UnityEngine;
using Package.CustomLibrary;
using Package.EventManager;
using Package.EventManager.Implementation.ServerPattern;

#region CustomPool

[System.Serializable]
public class CustomPool
{
    #region Public Variables

    public ObjectPoolerTag tag;
    public GameObject prefab;
    public Transform parent;
    /// <summary>
    /// Number of instances Init creates; zero or less leaves the queue empty, so Spawn then only
    /// logs.
    /// </summary>
    public int size;

    #endregion

    #region Constructor

    public CustomPool(ObjectPoolerTag _tag, GameObject _prefab, Transform _parent, int _size)
    {
        tag = _tag;
        prefab = _prefab;
        parent = _parent;
        size = _size;
    }

    /// <summary>
    /// Leaves parent null, so Init keeps the instances at the scene root and skips the
    /// RectTransform reset.
    /// </summary>
    public CustomPool(ObjectPoolerTag _tag, GameObject _prefab, int _size)
    {
        tag = _tag;
        prefab = _prefab;
        size = _size;
        parent = null;
    }

    #endregion
}

#endregion

/// <summary>
/// Spawn and produce clones from a "buffer"
/// </summary>
public class ObjectPooler : BaseMonoBehaviour
{
    #region Public Variables

    /// <summary>
    /// Do pooler initialization?
    /// </summary>
    public bool autoInitialization;

    /// <summary>
    /// All pool
    /// </summary>
    public List<CustomPool> pools;

    #endregion

    #region Private Variables

    /// <summary>
    /// Dictionay where insert all custom pool inside pools variable
    /// </summary>
    private Dictionary<ObjectPoolerTag, Queue<GameObject>> poolDictionary;

    #endregion

    #region Methods

    protected override void AddEvents()
    {
        base.AddEvents();

        ServerPattern.AddEvent<CustomPool>(ObjectPoolerTopics.Add, TopicType.Event, false);
        ServerPattern.AddEvent<ObjectPoolerTag, Vector2>(ObjectPoolerTopics.Spawn, TopicType.Event, false);
        ServerPattern.AddEvent(ObjectPoolerTopics.Initialize, TopicType.Event, false);
        ServerPattern.AddEvent<RectTransform, ObjectPoolerTag>(ObjectPoolerTopics.GetFirstObjectRect, TopicType.Function, false);
        ServerPattern.AddEvent<ObjectPoolerTag, GameObject>(ObjectPoolerTopics.Hide, TopicType.Event, false);
        ServerPattern.AddEvent<ObjectPoolerTag, int>(ObjectPoolerTopics.SetPooledObjectSize, TopicType.Event, false);
    }

    protected override void AddListeners()
    {
        base.AddListeners();

        ServerPattern.AddListener<CustomPool>(ObjectPoolerTopics.Add, delegate (CustomPool _customPool)
        {
            // Tags must stay unique: Init adds each tag to a dictionary, and a repeated key there
            // would throw.
            if (pools.Find(delegate (CustomPool pool) { return pool.tag.Equals(_customPool.tag); }) != null)
            {
                Debug.LogWarning("You can try to add existed custom pool\n");
                return;
            }

            pools.Add(_customPool);
        });
        ServerPattern.AddListener<ObjectPoolerTag, Vector2>(ObjectPoolerTopics.Spawn, SpawnFromPool);
        ServerPattern.AddListener(ObjectPoolerTopics.Initialize, Init);
        ServerPattern.AddListener<RectTransform, ObjectPoolerTag>(ObjectPoolerTopics.GetFirstObjectRect, GetFirstObjectRect);
        ServerPattern.AddListener<ObjectPoolerTag, GameObject>(ObjectPoolerTopics.Hide, HideObj);
        ServerPattern.AddListener<ObjectPoolerTag, int>(ObjectPoolerTopics.SetPooledObjectSize, SetPooledObjectSize);
    }

    protected override void Initialization()
    {
        base.Initialization();

        // With this off, the queues stay unbuilt until the Initialize topic is invoked.
        if (!autoInitialization)
        {
            return;
        }

        Init();
    }

    /// <summary>
    /// Inizializza il pooler
    /// </summary>
    private void Init()
    {
        // A new dictionary replaces any earlier one, so each call creates fresh instances for
        // every pool in the list.
        poolDictionary = new Dictionary<ObjectPoolerTag, Queue<GameObject>>();

        foreach (CustomPool pool in pools)
        {
            Queue<GameObject> objectPool = new Queue<GameObject>();

            for (int i = 0; i < pool.size; i++)
            {
                GameObject obj = Instantiate(pool.prefab);
                // Example: a prefab named Coin is instantiated as Coin(Clone) and renamed Coin
                // (0), Coin (1), and so on.
                obj.name = obj.name.Replace("(Clone)", " (" + i + ")");
                obj.transform.SetAsFirstSibling();
                obj.SetActive(false);

                if (pool.parent != null)
                {
                    obj.transform.SetParent(pool.parent.transform, false);

                    RectTransform objRect = obj.GetComponent<RectTransform>();
                    if (objRect != null)
                    {
                        // Zero offsets put each edge on its anchor, so a stretched UI prefab fills
                        // the area its anchors span.
                        objRect.offsetMin = Vector2.zero;
                        objRect.offsetMax = Vector2.zero;
                    }
                }

                objectPool.Enqueue(obj);
            }

            poolDictionary.Add(pool.tag, objectPool);
        }
    }

    RectTransform GetFirstObjectRect(ObjectPoolerTag _tag)
    {
        if (!poolDictionary.ContainsKey(_tag))
        {
            Debug.LogWarning("Pool with tag " + _tag + "doesn't exist");
            return null;
        }

        if (poolDictionary[_tag].Count.Equals(0))
        {
            Debug.Log("Queue is empty\n");
            return null;
        }

        // Peek leaves the object queued, so this returns the rect of the next object Spawn would
        // use, or null if that object has no RectTransform.
        return poolDictionary[_tag].Peek().GetComponent<RectTransform>();
    }

    void SpawnFromPool(ObjectPoolerTag _tag, Vector2 _position)
    {
        if (!poolDictionary.ContainsKey(_tag))
        {
            Debug.LogWarning("Pool with tag " + _tag + "doesn't exist");
            return;
        }

        if (poolDictionary[_tag].Count.Equals(0))
        {
            Debug.Log("Queue is empty\n");
            return;
        }

        // The dequeued object stays out of the queue until Hide returns it; once every object is
        // out, further spawns only log.
        GameObject objectToSpawn = poolDictionary[_tag].Dequeue();

        RectTransform objRect = objectToSpawn.GetComponent<RectTransform>();
        if (objRect != null)
        {
            // Both offsets shift by the same amount, so the size is kept, and y is negated so a
            // positive y moves the object down. Example: (50, 20) gives offsets (50, -20).
            objRect.offsetMin = new Vector2(_position.x, -_position.y);
            objRect.offsetMax = new Vector2(_position.x, -_position.y);
        }

        objectToSpawn.SetActive(true);

        IPooledObject pooledObj = objectToSpawn.GetComponent<IPooledObject>();
        if (pooledObj != null)
        {
            pooledObj.OnObjectSpawn();
        }
    }

    void HideObj(ObjectPoolerTag _tag, GameObject _obj)
    {
        if (!poolDictionary.ContainsKey(_tag))
        {
            Debug.LogWarning("Pool with tag " + _tag + "doesn't exist");
            return;
        }

        // The object goes to the back of the queue, so it is reused only after the objects already
        // waiting.
        poolDictionary[_tag].Enqueue(_obj);
        _obj.SetActive(false);
    }

    void SetPooledObjectSize(ObjectPoolerTag _tag, int _size)
    {
        var temp_customPool = pools.Find(delegate (CustomPool pool) { return pool.tag.Equals(_tag); });
        if (temp_customPool == null)
        {
            Debug.LogError($"Pools list not contains {_tag} object, cannot set its size\n");
            return;
        }

        // Only the list entry changes; existing queues keep their count until Init runs again.
        temp_customPool.size = _size;
    }

    #endregion
}
