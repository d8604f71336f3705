/*
 * Builds an alert mail for one found vehicle from the mail settings and sends it by SMTP, either
 * in the background or waiting for the result. CreateClient and CreateMessage are public and
 * static, so the same settings can be used apart from sending. Send disposes both after one use. A
 * failure is written to the error log with the vehicle's link and reported as false.
 */
using System;
using System.Net;
using System.Net.Mail;
using System.Text;
using System.Threading.Tasks;
using Carbon.Configs;
using Carbon.DataModel;
using Carbon.Logger;

namespace Carbon.Mail
{
	/// <summary>
	/// Sends the mail alert for a found vehicle over SMTP with the mail settings of AppsConfig.
	/// </summary>
	public class CarContainerMailer
	{
		/// <summary>Sends in the background; a failure is logged.</summary>
		public void SendMail(CarContainer container)
		{
			// The task is not awaited. Send catches its own send errors, so a failure shows up in
			// the error log rather than at the caller.
			Task.Run(() => Send(container));
		}

		/// <summary>Sends and waits; false when sending failed.</summary>
		public bool Send(CarContainer container)
		{
			try
			{
				using (MailMessage message = CreateMessage(container))
				using (SmtpClient client = CreateClient())
				{
					client.Send(message);
				}
				return true;
			}
			catch (Exception ex)
			{
				ErrorLogging.GetInstance().WriteLogException("CarContainerMailer.SendMail", container.carurl, ex.Message);
				return false;
			}
		}

		public static SmtpClient CreateClient()
		{
			int port;
			// An empty or non-numeric port setting falls back to 25, e.g. "587" gives 587 and ""
			// gives 25.
			if (!int.TryParse(AppsConfig.email_serverport, out port))
			{
				port = 25;
			}
			SmtpClient client = new SmtpClient(AppsConfig.email_servername, port);
			// Both the "SSL/TLS" and the "STARTTLS" setting texts turn on EnableSsl; any other
			// text leaves it off.
			client.EnableSsl = AppsConfig.email_server_security == "SSL/TLS" || AppsConfig.email_server_security == "STARTTLS";
			if (AppsConfig.email_server_authentication == "Basic")
			{
				client.Credentials = new NetworkCredential(AppsConfig.email_username, AppsConfig.email_passwort);
			}
			return client;
		}

		public static MailMessage CreateMessage(CarContainer cc)
		{
			MailMessage message = new MailMessage(AppsConfig.email_absenderadresse, AppsConfig.email_empfaengeradresse);
			message.Subject = AppsConfig.ApplicationName + ": " + cc.Marke + " " + cc.Modell + " " + cc.Price + " EUR";
			message.BodyEncoding = Encoding.UTF8;
			message.SubjectEncoding = Encoding.UTF8;
			string[,] rows =
			{
				{ "Fahrzeug", cc.Marke + " " + cc.Modell + " " + cc.Modellbeschreibung },
				{ "Preis", cc.Price + " EUR" },
				{ "Erstzulassung", cc.FirstRegistration },
				{ "Kilometer", cc.Mileage.ToString() },
				{ "Leistung", cc.Power + " kW" },
				{ "Kraftstoff", cc.Fuel },
				{ "Ort", cc.ort },
				{ "Telefon", cc.telefon },
				{ "Börse", cc.Market.ToString() },
				{ "Gefunden", cc.FoundDate.ToString("dd.MM.yyyy HH:mm:ss") },
				{ "Link", cc.carurl }
			};
			StringBuilder body = new StringBuilder();
			message.IsBodyHtml = AppsConfig.email_messageAsHTML;
			if (message.IsBodyHtml)
			{
				body.Append("<html><body><table>");
				for (int i = 0; i < rows.GetLength(0); i++)
				{
					// Values are HTML-encoded, with a null value taken as empty text. The link is
					// encoded before it becomes both the href and the visible text.
					string value = WebUtility.HtmlEncode(rows[i, 1] ?? string.Empty);
					if (rows[i, 0] == "Link")
					{
						value = "<a href=\"" + value + "\">" + value + "</a>";
					}
					body.Append("<tr><td>").Append(rows[i, 0]).Append("</td><td>").Append(value).Append("</td></tr>");
				}
				body.Append("</table></body></html>");
			}
			else
			{
				for (int i = 0; i < rows.GetLength(0); i++)
				{
					// Plain-text rows are appended without encoding, one "Name: value" line each,
					// ended by CRLF.
					body.Append(rows[i, 0]).Append(": ").Append(rows[i, 1]).Append("\r\n");
				}
			}
			message.Body = body.ToString();
			return message;
		}
	}
}
