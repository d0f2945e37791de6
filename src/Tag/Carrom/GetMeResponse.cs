using System;
using Newtonsoft.Json;
using UnityEngine;

namespace Tag.Carrom
{
    /// <summary>
    /// The profile read from the graph call /me?fields=id,name,picture. The field names match the
    /// JSON keys of that answer, so renaming one stops that key from filling.
    /// </summary>
    [Serializable]
    public class GetMeResponse
    {
        public string id;
        public string name;
        public GetMePicture picture;

        /// <summary>
        /// Not part of the answer; FacebookManager sets it after GetMe. The login screens hand it to
        /// EventManager.RaiseOnProfilePicChange once the server login succeeds.
        /// </summary>
        [JsonIgnore]
        public Sprite spritePicture;

        /// <summary>
        /// The "picture" object of the answer wraps the picture details in "data", so callers read
        /// picture.data.url.
        /// </summary>
        [Serializable]
        public class GetMePicture
        {
            public GetMePictureData data;
        }
    }
}
