using System;
using UnityEngine;
using UnityEngine.Networking;
using Facebook.Unity;

namespace Tag.Carrom
{
    //Data class used to fetch FB DP
    [Serializable]
    public class GetMePictureData
    {
        /// <summary>
        /// Field names match the JSON keys in the picture response, so renaming one stops that key
        /// from filling.
        /// </summary>
        public int height;
        public bool is_silhouette;
        public string url;
        public int width;
    }




}
