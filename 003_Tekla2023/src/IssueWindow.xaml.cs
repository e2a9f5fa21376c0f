/*
 * Abstract WPF window that hosts a preview image control, builds its title from the CAD program,
 * location and a caller title, and sets size, background and icon. Image updates go through the
 * Dispatcher, so callers on other threads can use them. Closing unhooks its handler and calls
 * Dispose, which takes the image off the root grid.
 */
using System;
using System.Windows;
using PluginCore.RPC;

namespace App.Wizard
{
	
	public abstract partial class IssueWindow : Window, IDisposable
	{
		private readonly PreviewImage previewImage;
		
		protected abstract string GetHostTitle();

		protected IssueWindow(PreviewImage previewImage, int height, int width, string title)
		{
			this.previewImage = previewImage;
			InitializeComponent();
			CADServiceCommandsCADProgramEnum cADProgram = CadProgramProvider.GetCadProgram();
			string programName = (string.IsNullOrWhiteSpace(cADProgram.ToString()) ? string.Empty : CadProgramProvider.GetCadProgram().ToString());
			// An empty location gives an empty suffix, so the title still has " :  - " between the
			// program name and the caller's title.
			string locationSuffix = (string.IsNullOrWhiteSpace(CadProgramProvider.GetLocation()) ? string.Empty : string.Concat(" - (", CadProgramProvider.GetLocation(), ")"));
			base.Title = "DRALATIA Management - " + programName + " : " + locationSuffix + " - " + title;
			base.Height = height;
			base.Width = width;
			Closing += OnClosing;
			WindowHelper.SetBackgroundResource(this, ResourceStrings.GetString(1300047245));
			base.Icon = ImageLoader.Load(ResourceStrings.GetString(1300047346));
			RootGrid.Children.Add(previewImage);
		}

		public virtual void OnClosing(object sender, EventArgs e)
		{
			Closing -= OnClosing;
			Dispose();
		}

		public virtual void SetPreviewImage(string url)
		{
			// Invoke blocks until the UI thread has assigned the source; a malformed or relative
			// url makes the Uri constructor throw.
			Dispatcher.Invoke(delegate
			{
				previewImage.Source = new Uri(url);
			});
		}

		public virtual void SetImageFromParts(string authUrl, string redirectUri, string redirectProtocol)
		{
			string source = JoinWithSeparator(new string[3] { authUrl, redirectProtocol, redirectUri });
			if (previewImage != null)
			{
				Dispatcher.Invoke(delegate
				{
					previewImage.Source = new Uri(source);
				});
			}
		}

		protected string JoinWithSeparator(string[] items)
		{
			return string.Join<string>("/", items);
		}

		
		public void Dispose()
		{
			// The Contains check makes a second Dispose call do nothing.
			if (RootGrid.Children.Contains(previewImage))
			{
				RootGrid.Children.Remove(previewImage);
			}
		}
	}
}
