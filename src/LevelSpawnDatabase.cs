/*
 * Asset listing, for each time lapse, how many good and bad particles to spawn.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "SpawnLevelDatabase_", menuName = "Spawn level scriptable")]
public class LevelSpawnDatabase : ScriptableObject {
    public TimeLapseClass[] timeLapses;


    [System.Serializable]
    public class TimeLapseClass {
        /// <summary>
        /// Hidden in the inspector, so it cannot be edited there.
        /// </summary>
        [HideInInspector] public string timeLapseName;
        public int goodParticles, badParticles;
    }
}
