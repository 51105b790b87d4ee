/*
 * Builds five fixed waypoint paths at Start and serves the one for the player's current level
 * through a function topic that particles call when they spawn. Each path climbs in equal height
 * steps up to spawnMax, the canvas reference height minus the top percentage taken from the spawn
 * generator. Along the way x moves between -xMaxOffset, 0 and +xMaxOffset. Particles subtract
 * these points from their spawn position, so the climb becomes a descent. The level index must be
 * 0 to 4, and Start must have run before any request.
 */
using Package.CustomLibrary;
using Package.EventManager.Implementation.ServerPattern;
using UnityEngine;

/// <summary>
/// <para>
/// Script used by gamemanager so spawn particles follow this path. Practically just a bunch of waypoints.
/// </para>
/// </summary>

public class PathGenerator : BaseMonoBehaviour
{
    /// <summary>
    /// Horizontal swing in canvas units; each path uses this value, its negative or 0 for x.
    /// </summary>
    [Range(50, 200)]
    [SerializeField] private float xMaxOffset = 100;
    /// <summary>
    /// One path per level, indexed directly by TemporaryData.currentLevel.
    /// </summary>
    private ParticlePath[] paths;

    #region Lifecycle Methods

    protected override void AddEvents()
    {
        base.AddEvents();
        EventManager.ServerPattern.AddEvent<Vector2[]>(PathGeneratorTopics.GetCurrentParticlePath, TopicType.Function);
    }

    protected override void AddListeners()
    {
        base.AddListeners();
        // The level is read at call time, so each spawn gets the path for whatever level is
        // current at that moment.
        EventManager.ServerPattern.AddListener<Vector2[]>(PathGeneratorTopics.GetCurrentParticlePath, () => paths[EventManager.ServerPattern.Invoke<TemporaryData>(PlayerDataTopics.GetTemporaryData).currentLevel].wayPoints);
    }

    private void Start() => InitPaths();

    #endregion Lifecycle Methods

    #region Private Methods

    private void InitPaths()
    {
        paths = new ParticlePath[5];
        for (int i = 0; i < paths.Length; i++) paths[i] = new ParticlePath();

        // The height the paths climb to: with a top percentage of 20 and a reference height of
        // 1920 it is 0.8 × 1920 = 1536.
        float spawnMax = (1 - EventManager.ServerPattern.Invoke<int>(SpawnGeneratorTopics.GetTopPercentage) / 100f) * EventManager.ServerPattern.Invoke<Vector2>(CanvasTopics.GetReferenceResolution).y;

        paths[0].wayPoints = new Vector2[5];
        int temp_multiplier = 1;

        for (int i = 0; i < paths[0].wayPoints.Length; i++)
        {
            // Flips the sign at each step and zeroes it on the last point; with five points and
            // xMaxOffset 100, x runs -100, 100, -100, 100, 0.
            temp_multiplier *= i >= paths[0].wayPoints.Length - 1 ? 0 : -1;
            // y rises by spawnMax divided by the point count, so the last point sits exactly at
            // spawnMax.
            paths[0].wayPoints[i] = new Vector2(xMaxOffset * temp_multiplier, spawnMax / paths[0].wayPoints.Length * (i + 1));
        }

        paths[1].wayPoints = new Vector2[9];
        temp_multiplier = 1;

        for (int i = 0; i < paths[1].wayPoints.Length; i++)
        {
            // The same alternation as path 0, over nine points, ending centred.
            temp_multiplier *= i >= paths[1].wayPoints.Length - 1 ? 0 : -1;
            paths[1].wayPoints[i] = new Vector2(xMaxOffset * temp_multiplier, spawnMax / paths[1].wayPoints.Length * (i + 1));
        }

        paths[2].wayPoints = new Vector2[11];
        // Six height levels with two points on most of them, so the particle crosses sideways
        // before each climb and ends centred at spawnMax.
        paths[2].wayPoints[0] = new Vector2(0            , spawnMax / 6 * 1);
        paths[2].wayPoints[1] = new Vector2(-xMaxOffset  , spawnMax / 6 * 1);
        paths[2].wayPoints[2] = new Vector2(-xMaxOffset  , spawnMax / 6 * 2);
        paths[2].wayPoints[3] = new Vector2(xMaxOffset   , spawnMax / 6 * 2);
        paths[2].wayPoints[4] = new Vector2(xMaxOffset   , spawnMax / 6 * 3);
        paths[2].wayPoints[5] = new Vector2(-xMaxOffset  , spawnMax / 6 * 3);
        paths[2].wayPoints[6] = new Vector2(-xMaxOffset  , spawnMax / 6 * 4);
        paths[2].wayPoints[7] = new Vector2(xMaxOffset   , spawnMax / 6 * 4);
        paths[2].wayPoints[8] = new Vector2(xMaxOffset   , spawnMax / 6 * 5);
        paths[2].wayPoints[9] = new Vector2(0            , spawnMax / 6 * 5);
        paths[2].wayPoints[10] = new Vector2(0           , spawnMax / 6 * 6);

        paths[3].wayPoints = new Vector2[10];
        // Ten equal steps, mostly centred, with moves to the right at the second and eighth points
        // and to the left at the fifth.
        paths[3].wayPoints[0] = new Vector2(0            , spawnMax / paths[3].wayPoints.Length * 1);
        paths[3].wayPoints[1] = new Vector2(xMaxOffset   , spawnMax / paths[3].wayPoints.Length * 2);
        paths[3].wayPoints[2] = new Vector2(0            , spawnMax / paths[3].wayPoints.Length * 3);
        paths[3].wayPoints[3] = new Vector2(0            , spawnMax / paths[3].wayPoints.Length * 4);
        paths[3].wayPoints[4] = new Vector2(-xMaxOffset  , spawnMax / paths[3].wayPoints.Length * 5);
        paths[3].wayPoints[5] = new Vector2(0            , spawnMax / paths[3].wayPoints.Length * 6);
        paths[3].wayPoints[6] = new Vector2(0            , spawnMax / paths[3].wayPoints.Length * 7);
        paths[3].wayPoints[7] = new Vector2(xMaxOffset   , spawnMax / paths[3].wayPoints.Length * 8);
        paths[3].wayPoints[8] = new Vector2(0            , spawnMax / paths[3].wayPoints.Length * 9);
        paths[3].wayPoints[9] = new Vector2(0            , spawnMax / paths[3].wayPoints.Length * 10);

        paths[4].wayPoints = new Vector2[13];
        // Thirteen equal steps: after a centred start, the pattern right, left, centre, centre
        // repeats three times.
        paths[4].wayPoints[0] = new Vector2(0           , spawnMax / paths[4].wayPoints.Length * 1);
        paths[4].wayPoints[1] = new Vector2(xMaxOffset  , spawnMax / paths[4].wayPoints.Length * 2);
        paths[4].wayPoints[2] = new Vector2(-xMaxOffset , spawnMax / paths[4].wayPoints.Length * 3);
        paths[4].wayPoints[3] = new Vector2(0           , spawnMax / paths[4].wayPoints.Length * 4);
        paths[4].wayPoints[4] = new Vector2(0           , spawnMax / paths[4].wayPoints.Length * 5);
        paths[4].wayPoints[5] = new Vector2(xMaxOffset  , spawnMax / paths[4].wayPoints.Length * 6);
        paths[4].wayPoints[6] = new Vector2(-xMaxOffset , spawnMax / paths[4].wayPoints.Length * 7);
        paths[4].wayPoints[7] = new Vector2(0           , spawnMax / paths[4].wayPoints.Length * 8);
        paths[4].wayPoints[8] = new Vector2(0           , spawnMax / paths[4].wayPoints.Length * 9);
        paths[4].wayPoints[9] = new Vector2(xMaxOffset  , spawnMax / paths[4].wayPoints.Length * 10);
        paths[4].wayPoints[10] = new Vector2(-xMaxOffset, spawnMax / paths[4].wayPoints.Length * 11);
        paths[4].wayPoints[11] = new Vector2(0          , spawnMax / paths[4].wayPoints.Length * 12);
        paths[4].wayPoints[12] = new Vector2(0          , spawnMax / paths[4].wayPoints.Length * 13);
    }

    #endregion Private Methods

    #region Nested Types

    [System.Serializable]
    public class ParticlePath
    {
        /// <summary>
        /// Canvas-unit offsets from the spawn position, in travel order.
        /// </summary>
        public Vector2[] wayPoints;
    }

    #endregion Nested Types
}
