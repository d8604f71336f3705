// Stand-in for the markets' listing pages (AutoScout24 and Kleinanzeigen web sites), built from
// the listings of its data file (<Listing Market="as24|kleinanzeigen" Id=".." Sites=".." Phone="..">
// with <Image> names):
//   /angebote/{id}, /eu/angebote/{id}, /pl/angebote/{id}  AutoScout24 page of the de/eu/pl site
//       (404 when the listing's Sites lacks that site); ?print=true gives the print layout, which
//       shows the number as <span class="phone">, the normal page as a tel: link; both show the
//       pictures as <img class="gallery-picture" src="...">.
//   /s-anzeige/{id}/k0  Kleinanzeigen page, pictures as <div class="galleryimage-element"><img src="...">.
//   /bilder/{name}[/{size}]  a picture (a blank 1x1 GIF placeholder).
// Picture addresses point back at this server. Anything else is 404.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace Carbon.StandIns
{
	public class ListingPageServer : HttpStandIn
	{
		private static readonly byte[] BlankGif = Convert.FromBase64String("R0lGODlhAQABAIAAAP///wAAACH5BAEAAAAALAAAAAABAAEAAAICRAEAOw==");
		private readonly string dataFile;

		public ListingPageServer(int port, string dataFile = null)
		{
			this.dataFile = dataFile ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "listing.xml");
			Start("listing", port);
		}

		protected override void Answer(HttpListenerContext context)
		{
			string[] path = context.Request.Url.AbsolutePath.Trim('/').Split('/');
			string pictureBase = "http://" + context.Request.Url.Authority + "/bilder/";
			XElement[] listings = XDocument.Load(dataFile).Root.Elements("Listing").ToArray();
			byte[] body = null;
			string contentType = "text/html; charset=utf-8";

			if (path.Length >= 2 && path[0] == "bilder")
			{
				body = BlankGif;
				contentType = "image/gif";
			}
			else if (path.Length == 3 && path[0] == "s-anzeige")
			{
				XElement listing = Find(listings, "kleinanzeigen", path[1]);
				if (listing != null)
					body = Page(string.Concat(listing.Elements("Image").Select(x => "<div class=\"galleryimage-element\"><img src=\"" + pictureBase + x.Value + "\"></div>")));
			}
			else if (path.Length >= 2 && path[path.Length - 2] == "angebote" && path.Length <= 3)
			{
				string site = path.Length == 3 ? path[0] : "de";
				XElement listing = Find(listings, "as24", path[path.Length - 1]);
				if (listing != null && ((string)listing.Attribute("Sites") ?? "de").Split(',').Contains(site))
				{
					string phone = (string)listing.Attribute("Phone") ?? string.Empty;
					string pictures = string.Concat(listing.Elements("Image").Select(x => "<img class=\"gallery-picture\" src=\"" + pictureBase + x.Value + "\">"));
					body = Page(context.Request.QueryString["print"] == "true"
						? "<span class=\"phone\">" + WebUtility.HtmlEncode(phone) + "</span>" + pictures
						: "<a href=\"tel:" + new string(phone.Where(c => char.IsDigit(c) || c == '+').ToArray()) + "\">Anrufen</a>" + pictures);
				}
			}

			Write(context, body == null ? 404 : 200, contentType, body ?? Encoding.UTF8.GetBytes("not found"));
		}

		private static XElement Find(XElement[] listings, string market, string id)
		{
			return listings.FirstOrDefault(x => (string)x.Attribute("Market") == market && (string)x.Attribute("Id") == id);
		}

		private static byte[] Page(string content)
		{
			return Encoding.UTF8.GetBytes("<!DOCTYPE html><html><head><meta charset=\"utf-8\"></head><body>" + content + "</body></html>");
		}
	}
}
