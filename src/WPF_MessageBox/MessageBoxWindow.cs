using System.Windows;
using System.Windows.Controls;

namespace Carbon.WPF_MessageBox
{
	/// <summary>
	/// Message box of the program; Show returns true for OK/Yes. The WPF window is reached only
	/// from Show, so callers still run (and are compiled) where WPF does not run.
	/// </summary>
	public static class MessageBoxWindow
	{
		public static bool Show(string title, string message, MessageIconStyle icon, MessageBoxButtonStyle buttons)
		{
			return MessageBoxWindowView.ShowMessage(title, message, icon, buttons);
		}
	}

	/// <summary>
	/// The WPF window of the message box: text, an icon word and the buttons of the style.
	/// </summary>
	public class MessageBoxWindowView : Window
	{
		private bool accepted;

		public MessageBoxWindowView(string title, string message, MessageIconStyle icon, MessageBoxButtonStyle buttons)
		{
			Title = title;
			SizeToContent = SizeToContent.WidthAndHeight;
			ResizeMode = ResizeMode.NoResize;
			WindowStartupLocation = WindowStartupLocation.CenterScreen;
			StackPanel root = new StackPanel { Margin = new Thickness(16), MinWidth = 280 };
			root.Children.Add(new TextBlock { Text = message, TextWrapping = TextWrapping.Wrap, MaxWidth = 460, Margin = new Thickness(0, 0, 0, 16) });
			StackPanel row = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
			if (buttons == MessageBoxButtonStyle.YesNo)
			{
				row.Children.Add(CreateButton("Ja", true, true));
				row.Children.Add(CreateButton("Nein", false, false));
			}
			else
			{
				row.Children.Add(CreateButton("OK", true, true));
				if (buttons == MessageBoxButtonStyle.OkCancel)
				{
					row.Children.Add(CreateButton("Abbrechen", false, false));
				}
			}
			root.Children.Add(row);
			Content = root;
			if (icon != MessageIconStyle.None)
			{
				Title = title + " - " + GetIconText(icon);
			}
		}

		public static string GetIconText(MessageIconStyle icon)
		{
			switch (icon)
			{
				case MessageIconStyle.Information: return "Information";
				case MessageIconStyle.Question: return "Frage";
				case MessageIconStyle.Warning: return "Warnung";
				case MessageIconStyle.Error: return "Fehler";
				default: return string.Empty;
			}
		}

		public static bool ShowMessage(string title, string message, MessageIconStyle icon, MessageBoxButtonStyle buttons)
		{
			MessageBoxWindowView window = new MessageBoxWindowView(title, message, icon, buttons);
			window.ShowDialog();
			return window.accepted;
		}

		private Button CreateButton(string text, bool result, bool isDefault)
		{
			Button button = new Button { Content = text, MinWidth = 80, Margin = new Thickness(8, 0, 0, 0), IsDefault = isDefault, IsCancel = !result };
			button.Click += delegate { accepted = result; Close(); };
			return button;
		}
	}
}
