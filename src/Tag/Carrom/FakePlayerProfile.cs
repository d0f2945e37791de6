/*
 * Supplies an invented opponent name and avatar through a callback. FeatchFakeProfile stores the
 * callback and answers at once from local random data. The coroutines fetch a profile from a
 * remote JSON service and then its large picture, falling back to the local data on any request
 * error. The Serializable classes mirror the JSON shape for JsonUtility.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Tag.Carrom
{
    public class FakePlayerProfile : MonoBehaviour
    {
        public FakeProfileData data;
        /// <summary>
        /// Kept in a field so the download coroutines can answer the same caller later.
        /// </summary>
        private Action<string, Sprite> onFeatchFakeProfile;

        public void FeatchFakeProfile(Action<string, Sprite> onFeatchFakeProfile)
        {
            this.onFeatchFakeProfile = onFeatchFakeProfile;
            SendLocalFakePlayerProfile();
        }

        private void SendLocalFakePlayerProfile()
        {
            // With no callback stored, nothing is produced.
            if (onFeatchFakeProfile != null)
            {
                Gender gender = DataManager.Instance.GetRandomGender();
                string name = DataManager.Instance.GetRandomName(gender);
                onFeatchFakeProfile(name, DataManager.Instance.GetRandomAvatar(gender));
            }
        }

        private IEnumerator DoFeatchFakeProfile()
        {
            WWW www = new WWW("https://randomuser.me/api/?inc=name,picture&noinfo");
            yield return www;
            if (string.IsNullOrEmpty(www.error))
            {
                // JsonUtility matches fields by name, so results, name.first, name.last and
                // picture.large must keep these names. Only the first result is used.
                data = JsonUtility.FromJson<FakeProfileData>(www.text);
                StartCoroutine(DoFeatchFakeProfilePicture(data.results[0].name.first + " " + data.results[0].name.last, data.results[0].picture.large));
            }
            else
            {
                SendLocalFakePlayerProfile();
            }
        }

        private IEnumerator DoFeatchFakeProfilePicture(string name, string url)
        {
            WWW www = new WWW(url);
            yield return www;
            if (string.IsNullOrEmpty(www.error))
            {
                Texture2D t = www.texture;
                // The sprite covers the whole texture, with a centre pivot and 100 pixels per
                // unit.
                Sprite sprite = Sprite.Create(t, new Rect(0, 0, t.width, t.height), new Vector2(0.5f, 0.5f), 100f);
                if (onFeatchFakeProfile != null)
                {
                    onFeatchFakeProfile(name, sprite);
                }
            }
            else
            {
                SendLocalFakePlayerProfile();
            }
        }
    }

    /// <summary>
    /// Serializable is required for JsonUtility to fill this class and its nested types.
    /// </summary>
    [Serializable]
    public class FakeProfileData
    {
        public List<Result> results;
    }

    [Serializable]
    public class Result
    {
        public Name name;
        public Picture picture;
    }

    [Serializable] 
    public class Name
    {
        public string title;
        public string first;
        public string last;
    }

    [Serializable]
    public class Picture
    {
        public string large;
        public string medium;
        public string thumbnail;
    }
}
