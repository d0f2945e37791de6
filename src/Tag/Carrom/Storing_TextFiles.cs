/*
 * None of the methods here has a statement in its body, so neither Unity's Start and Update
 * callbacks nor SaveShotandTime or LoadShotandTime change any state.
 */
using UnityEngine;

namespace Tag.Carrom
{
    public class Storing_TextFiles : MonoBehaviour
    {
        private string filePath, filename;

        void Start()
        {
        }

        void Update()
        {

        }

        public void SaveShotandTime(string name)
        {
        }

        public void LoadShotandTime()
        {
        }
    }
   
}
