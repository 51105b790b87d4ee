/*
 * Serves particle sprites and names from a ParticleDatabase through function topics: AddEvents
 * declares five topics and AddListeners binds each one to a getter here. The "current" getters ask
 * the GetTemporaryData topic for currentLevel and map each level to a pair of entries, with the
 * bad particle at 2 * level and the good one at 2 * level + 1. The database therefore needs at
 * least 2 * currentLevel + 2 entries for the current level.
 */
using Package.EventManager.Implementation.ServerPattern;
using UnityEngine;


/// <summary>
/// BADPARTICLES: the even indices in the database.particles
/// GOODPARTICLES: the odd indices in the database.particles
/// </summary>
public class AllParticlesManager : BaseMonoBehaviour
{
    public ParticleDatabase database;
    


     protected override void PreInitialization()
    {
        base.PreInitialization();

        // The check only logs, so a null database still fails later at the first lookup.
        if (this.database == null)
            Debug.LogError(this.GetType().Name + " has a null database\n");
    }
    protected override void AddEvents()
    {
        base.AddEvents();

        Package.EventManager.ServerPattern.AddEvent<Sprite>(AllParticlesTopics.GetCurrentGoodParticleSprite, TopicType.Function);
        Package.EventManager.ServerPattern.AddEvent<Sprite>(AllParticlesTopics.GetCurrentBadParticleSprite, TopicType.Function);
        Package.EventManager.ServerPattern.AddEvent<Sprite,int>(AllParticlesTopics.GetSpecificParticleSprite, TopicType.Function);
        Package.EventManager.ServerPattern.AddEvent<string>(AllParticlesTopics.GetCurrentGoodParticleName, TopicType.Function);
        Package.EventManager.ServerPattern.AddEvent<string>(AllParticlesTopics.GetCurrentBadParticleName, TopicType.Function);

    }

    protected override void AddListeners()
    {
        base.AddListeners();

        Package.EventManager.ServerPattern.AddListener<Sprite>(AllParticlesTopics.GetCurrentGoodParticleSprite, GetCurrentGoodParticleSprite );
        Package.EventManager.ServerPattern.AddListener<Sprite>(AllParticlesTopics.GetCurrentBadParticleSprite, GetCurrentBadParticleSprite);
        Package.EventManager.ServerPattern.AddListener<Sprite,int>(AllParticlesTopics.GetSpecificParticleSprite, GetSpecificParticleSprite);
        Package.EventManager.ServerPattern.AddListener<string>(AllParticlesTopics.GetCurrentGoodParticleName, GetCurrentGoodParticleName);
        Package.EventManager.ServerPattern.AddListener<string>(AllParticlesTopics.GetCurrentBadParticleName, GetCurrentBadParticleName);





    }

    private Sprite GetCurrentGoodParticleSprite()
    {
        // Level 2 gives index 5 (2 * 2 + 1). Each call fetches currentLevel again, so a level
        // change is seen at the next call without refreshing anything here.
        return this.database.particles[Package.EventManager.ServerPattern.Invoke<TemporaryData>(PlayerDataTopics.GetTemporaryData).currentLevel * 2 + 1].particleSprite;
    }


    private Sprite GetCurrentBadParticleSprite()
    {
        // Level 2 gives index 4, the bad entry that pairs with good index 5.
        return this.database.particles[Package.EventManager.ServerPattern.Invoke<TemporaryData>(PlayerDataTopics.GetTemporaryData).currentLevel * 2].particleSprite;
    }

    private string GetCurrentGoodParticleName()
    {
        return this.database.particles[Package.EventManager.ServerPattern.Invoke<TemporaryData>(PlayerDataTopics.GetTemporaryData).currentLevel * 2 + 1].particleName;

    }

    private string GetCurrentBadParticleName()
    {
        return this.database.particles[Package.EventManager.ServerPattern.Invoke<TemporaryData>(PlayerDataTopics.GetTemporaryData).currentLevel * 2 ].particleName;

    }
    /// <summary>
    /// The index is used as given, with no bounds check and no even/odd mapping.
    /// </summary>
    private Sprite GetSpecificParticleSprite(int _index)
    {
        return this.database.particles[_index].particleSprite;
    }
}
