/*
 * Serves doctor sprites through the ServerPattern topic system. AddEvents declares a function
 * topic that takes a CharacterId and returns a Sprite. AddListeners answers it by searching the
 * database's doctors array for an entry of that type. Initialization only checks the assigned
 * database and logs errors, so the lookup stays registered whatever those checks find.
 */
using UnityEngine;
using Package.CustomLibrary;
using System;
using Package.EventManager;
using Package.EventManager.Implementation.ServerPattern;

public class DoctorsManager : BaseMonoBehaviour
{
    #region Public Variables

    /// <summary>
    /// Scriptable of doctors
    /// </summary>
    public DoctorsDatabase database;

    #endregion

    #region Methods

    protected override void AddEvents()
    {
        base.AddEvents();

        ServerPattern.AddEvent<Sprite, CharacterId>(DoctorsTopics.GetSprite, TopicType.Function, true);
    }

    protected override void AddListeners()
    {
        base.AddListeners();

        // Array.Find scans in order, so when several entries share a type, the first matching
        // entry's sprite is returned.
        ServerPattern.AddListener<Sprite, CharacterId>(DoctorsTopics.GetSprite, delegate (CharacterId _doctorType) { return Array.Find(database.doctors, delegate (DoctorsDatabase.DoctorClass doctor) { return doctor.type.Equals(_doctorType); }).sprite; });
    }

    protected override void Initialization()
    {
        base.Initialization();

        if(database == null)
        {
            Debug.LogError($"'{this.GetType().Name}' of {gameObject.name} gameObject has an empty public variable\n");
            return;
        }

        if(database.doctors.Length == 0)
        {
            Debug.LogError($"{database.GetType().Name}has no data\n");
            return;
        }

        // Only the first missing sprite is reported; break ends this scan, but the required-doctor
        // check below still runs.
        for (int i = 0; i < database.doctors.Length; i++)
        {
            if(database.doctors[i].sprite == null)
            {
                Debug.LogError($"{database.GetType().Name}has empty public variables\n");
                break;
            }
        }

        // Each of these three ids must have an entry, and the check stops at the first one
        // missing.
        CharacterId[] doctors = {CharacterId.Lombardi, CharacterId.Camiciottoli, CharacterId.Sylabexni };
        for (int i = 0; i < doctors.Length; i++)
        {
            if (Array.Find(database.doctors, delegate (DoctorsDatabase.DoctorClass _doctor) { return _doctor.type.Equals(doctors[i]); }) == null)
            {
                Debug.LogError("There are no data of all doctors on database\n");
                return;
            }
        }
    }

    #endregion
}
