/*
 * Fills and fades in a particle information panel when the show-particle topic is raised with a
 * particle enum value, reading the name, sprite and description from the assigned database.
 */
using UnityEngine;
using Package.CustomLibrary;
using UnityEngine.UI;
using Package.EventManager.Implementation.ServerPattern;

public class ParticleInformationManager : BaseMonoBehaviour
{
    public Repo repo;

    [System.Serializable]
    public class Repo
    {
        public CanvasGroup canvasGroup;
        public Text particleName;
        public Image particleImage;
        public Text particleDescription;
        public ParticleDatabase particlesDatabase;
    }

    protected override void PreInitialization()
    {
        base.PreInitialization();

        // Missing references are only logged; registration of the event and listener goes ahead
        // regardless.
        if(repo.canvasGroup == null || repo.particleName == null || repo.particleImage == null || repo.particleDescription == null || repo.particlesDatabase == null)
        {
            Debug.LogError($"Any reference in the repo of '{this.GetType().Name}'is empty, please check and fix it\n");
        }
    }

    protected override void AddEvents()
    {
        base.AddEvents();

        EventManager.ServerPattern.AddEvent<GameParticleName>(ParticleInformationTopics.ShowGameParticleInformation);
    }

    protected override void AddListeners()
    {
        base.AddListeners();

        EventManager.ServerPattern.AddListener<GameParticleName>(ParticleInformationTopics.ShowGameParticleInformation, SetParticleInformation);
    }

    void SetParticleInformation(GameParticleName _name)
    {
        // The enum value is used directly as the array index, so database order must follow enum
        // order and every value needs an entry. For example, value 2 reads particles[2], and a
        // value at or past the array length throws.
        repo.particleName.text = repo.particlesDatabase.particles[(int)_name].particleName;
        repo.particleImage.sprite = repo.particlesDatabase.particles[(int)_name].particleSprite;
        repo.particleDescription.text = repo.particlesDatabase.particles[(int)_name].particleDescription;

        UtilitiesUI.Activate(repo.canvasGroup, 0.2f);
    }
}
