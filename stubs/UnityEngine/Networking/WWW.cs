// Stand-in for Unity's legacy WWW: a download (GET, or POST of a WWWForm) over UnityWebRequest that a coroutine waits on with `yield return www`.
using System;
using System.Collections.Generic;
using UnityEngine.Networking;

namespace UnityEngine
{
    /// <summary>
    /// As in Unity, WWW runs on a UnityWebRequest started at construction. Its fields change on the main thread
    /// between frames; reading text/bytes/texture before isDone logs Unity's error and answers empty.
    /// </summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private readonly UnityWebRequest request;

        public WWW(string url)
        {
            this.url = url;
            request = UnityWebRequest.Get(url);
            request.SendWebRequest();
        }

        public WWW(string url, WWWForm form)
        {
            this.url = url;
            request = UnityWebRequest.Post(url, form);
            request.SendWebRequest();
        }

        public string url { get; }

        public override bool keepWaiting => !request.isDone;

        public bool isDone => request.isDone;

        /// <summary>Null while running and on success; "Cannot connect to destination host" etc., or "404 Not Found" for an HTTP error.</summary>
        public string error
        {
            get
            {
                if (!request.isDone) return null;
                if (request.isNetworkError) return request.error;
                if (request.responseCode >= 400) return request.responseCode + " " + request.ReasonPhrase;
                return null;
            }
        }

        public string text
        {
            get
            {
                if (!DoneOrComplain() || request.isNetworkError || request.downloadHandler == null) return string.Empty;
                return request.downloadHandler.text;
            }
        }

        public byte[] bytes
        {
            get
            {
                if (!DoneOrComplain() || request.isNetworkError || request.downloadHandler == null) return new byte[0];
                return request.downloadHandler.data ?? new byte[0];
            }
        }

        /// <summary>A new Texture2D holding the downloaded bytes, sized from a PNG or JPEG header (8x8 if not an image, as Unity's placeholder).</summary>
        public Texture2D texture
        {
            get
            {
                if (!DoneOrComplain()) return null;
                byte[] data = bytes;
                ImageSize(data, out int width, out int height);
                var result = new Texture2D(width, height);
                result.name = url;
                result.LoadImage(data);
                return result;
            }
        }

        public void Dispose() => request.Dispose();

        private bool DoneOrComplain()
        {
            if (request.isDone) return true;
            Debug.LogError("You are trying to load data from a www stream which has not completed the download yet.\nYou need to yield the download or wait until isDone returns true.");
            return false;
        }

        private static void ImageSize(byte[] data, out int width, out int height)
        {
            width = 8;
            height = 8;
            if (data == null) return;
            if (data.Length >= 24 && data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
            {
                width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
                height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
                return;
            }
            if (data.Length < 4 || data[0] != 0xFF || data[1] != 0xD8) return;
            int at = 2;
            while (at + 9 < data.Length)
            {
                if (data[at] != 0xFF)
                {
                    at++;
                    continue;
                }
                byte marker = data[at + 1];
                int length = (data[at + 2] << 8) | data[at + 3];
                bool frame = marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC;
                if (frame)
                {
                    height = (data[at + 5] << 8) | data[at + 6];
                    width = (data[at + 7] << 8) | data[at + 8];
                    return;
                }
                at += 2 + length;
            }
        }
    }
}
