/*
 * Asset created from the editor's Create menu that pairs CharacterId values with sprites.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "DoctorsDatabase", menuName = "Doctors scriptable")]
public class DoctorsDatabase : ScriptableObject
{
    [System.Serializable]
    public class DoctorClass
    {
        public CharacterId type;
        public Sprite sprite;
    }
    public DoctorClass[] doctors;
}
