namespace Carbon.Classes.ManageableWorker
{
    /// <summary>
    /// Fills the image cache folder with the pictures of found vehicles.
    /// </summary>
    public class ImageDownloadingWorker : ManageableWorker
    {
        public ImageDownloadingWorker(string path) : base("ImageDownloadingWorker", 1000)
        {
            CachePath = path;
        }

        public string CachePath { get; private set; }
    }
}
