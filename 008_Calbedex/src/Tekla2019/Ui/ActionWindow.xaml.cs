/*
 * Code-behind for a wizard window that stores its plugin application and a page index, which
 * starts at 1 and can be read back through GetPageIndex.
 */
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace App.ExportWizard
{
	public sealed partial class ActionWindow : Window
	{
		private PluginApplication application;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int pageIndex;

		public ActionWindow(PluginApplication application)
		{
			this.application = application;
			// The index is set before InitializeComponent, so it already holds 1 while the XAML is
			// being loaded.
			SetPageIndex(1);
			InitializeComponent();
		}

		public int GetPageIndex()
		{
			return pageIndex;
		}

		private void SetPageIndex(int index)
		{
			pageIndex = index;
		}

		private void OnStepOneClick(object sender, RoutedEventArgs e)
		{
		}

		private void OnStepTwoClick(object sender, RoutedEventArgs e)
		{
		}

		private void OnStepFiveClick(object sender, RoutedEventArgs e)
		{
		}

		private void OnStepFourClick(object sender, RoutedEventArgs e)
		{
		}
	}
}
