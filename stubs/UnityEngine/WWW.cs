// Stand-in for the Unity engine (UnityEngine): WWW downloads. http/https is a real GET through
// HttpClient (which honours http_proxy), file:// reads the file; the work runs in the background
// and isDone turns true when it ends. Images are not decoded: a PNG's size comes from its header.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        static readonly HttpClient http = new HttpClient();

        byte[] data;
        string failure;
        volatile bool done;

        public WWW(string url)
        {
            Task.Run(() =>
            {
                try
                {
                    Uri uri = new Uri(url);
                    if (uri.IsFile) data = File.ReadAllBytes(uri.LocalPath);
                    else
                    {
                        using HttpResponseMessage res = http.GetAsync(uri).Result;
                        data = res.Content.ReadAsByteArrayAsync().Result;
                        if (!res.IsSuccessStatusCode) failure = (int)res.StatusCode + " " + res.ReasonPhrase;
                    }
                }
                catch (Exception e) { failure = (e.InnerException ?? e).Message; }
                done = true;
            });
        }

        public bool isDone => done;
        public string error => failure;
        public byte[] bytes => data ?? new byte[0];
        public string text => data == null ? "" : Encoding.UTF8.GetString(data).TrimStart('\uFEFF');

        // Lets the downloaded bytes go.
        public void Dispose() { data = null; }

        public Texture2D texture
        {
            get { var t = new Texture2D(0, 0); LoadImageIntoTexture(t); return t; }
        }

        // Sets the texture's size from the PNG header (IHDR width and height, big-endian at bytes 16 and 20).
        public void LoadImageIntoTexture(Texture2D tex)
        {
            if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return;
            tex.width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            tex.height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
        }
    }
}
