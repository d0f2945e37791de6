using UnityEngine;

namespace Tag.Carrom
{
    /// <summary>
    /// Names given to computer opponents.
    /// </summary>
    [CreateAssetMenu(fileName = "Fake Name", menuName = "Carrom/Fake Name")]
    public class FakeName : ScriptableObject
    {
        public string[] names;

        public string GetRandomName()
        {
            // Integer Random.Range excludes its top, so any name can come up; an empty list
            // throws.
            return names[Random.Range(0, names.Length)];
        }
    }
}
