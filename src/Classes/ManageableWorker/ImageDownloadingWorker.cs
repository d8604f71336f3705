using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using Carbon.Configs;
using Carbon.DataModel;
using Carbon.Helpers;
using Carbon.Logger;

namespace Carbon.Classes.ManageableWorker
{
    /// <summary>
    /// Fills the image cache folder with the preview pictures of found vehicles: each added
    /// vehicle's preview picture is downloaded once into a file named by the MD5 of its address.
    /// </summary>
    public class ImageDownloadingWorker : ManageableWorker
    {
        private readonly ConcurrentQueue<string> urls = new ConcurrentQueue<string>();

        public ImageDownloadingWorker(string path) : base("ImageDownloadingWorker", 1000)
        {
            CachePath = path;
        }

        public string CachePath { get; private set; }

        public void Add(CarContainer vehicle)
        {
            string url = vehicle.GetPreviewImageUrl();
            if (!string.IsNullOrEmpty(url))
                urls.Enqueue(url);
        }

        /// <summary> The cache file of a picture address. </summary>
        public string GetCacheFile(string url)
        {
            return Path.Combine(CachePath, new Md5Generator().GetMd5Hash(url) + ".jpg");
        }

        protected override void DoWork()
        {
            string url;
            while (!StopRequested && urls.TryDequeue(out url))
            {
                string file = GetCacheFile(url);
                if (File.Exists(file))
                    continue;

                try
                {
                    using (WebClient client = new WebClient())
                    {
                        client.Headers[HttpRequestHeader.UserAgent] = AppsConfig.AppUserAgent;
                        client.DownloadFile(url, file + ".part");
                    }
                    File.Move(file + ".part", file);
                }
                catch (Exception ex)
                {
                    File.Delete(file + ".part");
                    ErrorLogging.GetInstance().WriteLogException("ImageDownloadingWorker", url, ex.Message);
                }
            }
        }
    }
}
