/*
 * Downloads the listing page of Container, replaces its picture list with the gallery image
 * addresses found in the HTML and then raises ReturnFromPictureSearchEvent. Container must be set
 * before ReadKlebayPictures runs, and any failure goes to WriteLogEvent instead.
 */
using System;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Carbon.Configs;
using Carbon.DataModel;
using Carbon.InterfaceBridge;

namespace Carbon.ExchangeInterfaces.eBayKleinanzeigen
{
    /// <summary>
    /// Reads the pictures of a Kleinanzeigen listing from its page (AppsConfig.MarketPageBase_EbayKleinanzeigen
    /// plus the path of the vehicle's carurl) and puts them on the vehicle.
    /// </summary>
    public class EbayKleinanzeigenPictureSearch
    {
        private static readonly Regex Picture = new Regex("<div class=\"galleryimage-element\"><img src=\"([^\"]+)\"");

        public CarContainer Container { get; set; }

        public event AutoscoutInterface.ReturnFromPictureSearchDelegate ReturnFromPictureSearchEvent;
        public event AutoscoutInterface.WriteLogDelegate WriteLogEvent;

        public void ReadKlebayPictures()
        {
            try
            {
                // Only the path of carurl is kept and the host comes from the config. AbsolutePath
                // starts with "/", so trimming the base's trailing slash avoids a double slash.
                string url = AppsConfig.MarketPageBase_EbayKleinanzeigen.TrimEnd('/') + new Uri(Container.carurl).AbsolutePath;
                string page;
                using (WebClient client = new WebClient { Encoding = Encoding.UTF8 })
                {
                    client.Headers[HttpRequestHeader.UserAgent] = AppsConfig.AppUserAgent;
                    page = client.DownloadString(url);
                }

                // Clearing first drops earlier pictures, so a page without gallery elements leaves
                // the list empty, and the event still fires.
                Container.picturelist.Clear();
                // The src attribute is HTML-encoded, so "&amp;" in an address becomes "&".
                Container.picturelist.AddRange(Picture.Matches(page).Cast<Match>().Select(x => WebUtility.HtmlDecode(x.Groups[1].Value)));
                ReturnFromPictureSearchEvent?.Invoke(Container);
            }
            catch (Exception ex)
            {
                // On a bad carurl or a download error the event is not raised and the picture list
                // keeps its old entries.
                WriteLogEvent?.Invoke("EbayKleinanzeigenPictureSearch:ReadKlebayPictures", Container.carurl, ex.Message);
            }
        }
    }
}
