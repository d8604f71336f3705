using System;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Carbon.Classes;
using Carbon.Configs;
using Carbon.DataModel;
using Carbon.Storage.Repositories;
using Carbon.Telephony;

namespace Carbon.Views.Browser
{
	/// <summary>
	/// Shows the details page of one vehicle (PreviewHtmlCreator's page from the CarTemplate
	/// resources) as text, scaled by the zoom factor set in the details context menu, with the
	/// page's links below it: "tel:" dials the seller, "route:" opens the route in the browser,
	/// "reload:" asks for the missing pictures (ReloadPicturesAction), "dealer:" opens the dealer
	/// page and "gallery:" the first picture.
	/// </summary>
	public class VehicleDetailsView : UserControl
	{
		private readonly RichTextBox detailsTextBox = new RichTextBox();
		private readonly FlowLayoutPanel linkPanel = new FlowLayoutPanel();
		private CarContainer vehicle;

		public VehicleDetailsView()
		{
			detailsTextBox.ReadOnly = true;
			detailsTextBox.BorderStyle = BorderStyle.None;
			detailsTextBox.BackColor = System.Drawing.Color.White;
			detailsTextBox.Dock = DockStyle.Fill;
			linkPanel.Dock = DockStyle.Bottom;
			linkPanel.AutoSize = true;
			Controls.Add(detailsTextBox);
			Controls.Add(linkPanel);
			Dock = DockStyle.Fill;
			ContextMenuStripChanged += (s, e) => detailsTextBox.ContextMenuStrip = ContextMenuStrip;
			ReloadPicturesAction = ReloadPictures;
		}

		/// <summary>The page now shown (HTML).</summary>
		public string DocumentText { get; private set; }

		/// <summary>The links of the page now shown: (address, text).</summary>
		public List<KeyValuePair<string, string>> Links { get; } = new List<KeyValuePair<string, string>>();

		/// <summary>Called by the picture-reload link with the vehicle shown.</summary>
		public Action<CarContainer> ReloadPicturesAction { get; set; }

		/// <summary>Asks the vehicle's market for its missing pictures and shows the vehicle again once they are in.</summary>
		private void ReloadPictures(CarContainer carContainer)
		{
			PreviewPictureLoader loader = new PreviewPictureLoader();
			loader.PicturesReloadedAction = reloaded => BeginInvoke(new Action(() => SetDetailsFromCarContainer(reloaded)));
			loader.SearchMissingInformationsAsync(carContainer);
		}

		public void SetDetailsFromCarContainer(CarContainer carContainer)
		{
			vehicle = carContainer;
			Links.Clear();
			linkPanel.Controls.Clear();
			if (carContainer == null)
			{
				DocumentText = string.Empty;
				detailsTextBox.Clear();
				return;
			}
			FilterContainer filter = carContainer.foundFromFilter != 0 ? Filter.GetFilterByFilterId(carContainer.foundFromFilter) : null;
			DocumentText = new PreviewHtmlCreator().CreatePreviewForCarContainer(carContainer, filter);
			// What the page hides (comments, then elements styled "display: none") is not shown.
			string page = Regex.Replace(Regex.Replace(DocumentText, "<!--.*?-->", string.Empty, RegexOptions.Singleline),
				"<(\\w+)[^>]*display:\\s*none[^>]*>.*?</\\1>", string.Empty, RegexOptions.Singleline | RegexOptions.IgnoreCase);
			foreach (Match link in Regex.Matches(page, "<a href=\"([^\"]*)\">(.*?)</a>", RegexOptions.Singleline))
			{
				string text = HtmlToText(link.Groups[2].Value).Trim().TrimEnd(',');
				if (text.Length > 0)
				{
					string href = WebUtility.HtmlDecode(link.Groups[1].Value);
					Links.Add(new KeyValuePair<string, string>(href, text));
					LinkLabel linkLabel = new LinkLabel { Text = text, AutoSize = true, Tag = href };
					linkLabel.LinkClicked += (s, e) => Navigate((string) ((Control) s).Tag);
					linkPanel.Controls.Add(linkLabel);
				}
			}
			detailsTextBox.Text = HtmlToText(Regex.Replace(page, "<(style|head)[^>]*>.*?</\\1>|<a href=\"[^\"]*\">.*?</a>", string.Empty, RegexOptions.Singleline | RegexOptions.IgnoreCase));
			SetZoom();
		}

		/// <summary>Follows a link of the page.</summary>
		public void Navigate(string href)
		{
			int colon = href.IndexOf(':');
			string scheme = colon > 0 ? href.Substring(0, colon) : href;
			string value = colon > 0 ? href.Substring(colon + 1) : string.Empty;
			switch (scheme)
			{
				case "tel":
					CallOfferer.GetInstance().MakeCall(vehicle, value);
					break;
				case "route":
					OpenVehicleInBrowser.OpenUrl(AppsConfig.RoutePageBase + Uri.EscapeDataString(value));
					break;
				case "reload":
					ReloadPicturesAction?.Invoke(vehicle);
					break;
				case "dealer":
					OpenVehicleInBrowser.OpenUrl(vehicle.SellerInfo != null ? vehicle.SellerInfo.MobileDealerHomepageURL : vehicle.carurl);
					break;
				case "gallery":
					OpenVehicleInBrowser.OpenUrl(vehicle.picturelist.Count > 0 ? vehicle.picturelist[0] : vehicle.carurl);
					break;
			}
		}

		private static string HtmlToText(string html)
		{
			string text = Regex.Replace(html, "<br\\s*/?>|</(p|tr|div|h4)>", "\n", RegexOptions.IgnoreCase);
			text = Regex.Replace(text, "</td>", "\t", RegexOptions.IgnoreCase);
			text = WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", string.Empty));
			return Regex.Replace(text, "[ \t]*\n[\\s]*\n", "\n").Trim();
		}

		public void SetZoom()
		{
			float zoom = AppsConfig.BrowserControlZoomFactor / 100f;
			if (zoom > 0)
			{
				detailsTextBox.ZoomFactor = zoom;
			}
		}
	}
}
