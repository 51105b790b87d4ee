/*
 * Drives one particle tab. At pre-initialization it reads the player's last unlocked level to
 * decide whether this particle is locked, and if so swaps in the padlock sprite and disables the
 * button. The button's listener requests the particle's information only while the tab is
 * unlocked.
 */
using Package;
using UnityEngine;
using UnityEngine.UI;

public class GameParticleManager : BaseMonoBehaviour
{
    #region Fields
    [System.Serializable]
    public class Repo
    {
        public Image myImage;
        public Text myText;
        public Button myButton;

        public Sprite padlockSprite;
    }
    public Repo repo;

    public GameParticleName particleName;

    [NotEditableOnInspector]
    public bool unlocked;
    #endregion

    protected override void PreInitialization()
    {
        base.PreInitialization();

        unlocked = true;

        // With no level unlocked, only Pollen and Oxygen stay open; otherwise the particle's enum
        // value must not exceed twice the last unlocked level plus one, so level 2 allows values
        // up to 5.
        if (EventManager.ServerPattern.Invoke<PermanentData>(PlayerDataTopics.GetPermanentData).LastLevelUnlocked == 0)
        {
            if (!particleName.Equals(GameParticleName.Pollen) && !particleName.Equals(GameParticleName.Oxygen))
            {
                LockParticleTab();
            }
        }
        else if((int)particleName > ((EventManager.ServerPattern.Invoke<PermanentData>(PlayerDataTopics.GetPermanentData).LastLevelUnlocked * 2) + 1))
        {
            LockParticleTab();
        }

        repo.myButton.onClick.AddListener(Listener);
    }
    private void LockParticleTab()
    {
        repo.myImage.sprite = repo.padlockSprite;
        repo.myText.text = "Bloccato";

        unlocked = false;
        repo.myButton.interactable = false;
    }

    private void Listener()
    {
        if (!unlocked) return;

        EventManager.ServerPattern.Invoke<GameParticleName>(ParticleInformationTopics.ShowGameParticleInformation, particleName);
    }
}
