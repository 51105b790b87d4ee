/*
 * Asset holding a list of particles, each with a name, a sprite and a multi-line description,
 * created from the asset menu.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ParticleDatabase", menuName = "Particle scriptable")]
public class ParticleDatabase : ScriptableObject
{
    public ParticleInfo[] particles;

    [System.Serializable]
    public class ParticleInfo
    {
        public string particleName;
        public Sprite particleSprite;

        [TextArea]
        public string particleDescription;
    }
}
