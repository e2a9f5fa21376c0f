/*
 * Hosts one ScriptWebView inside LayoutRoot. SetContent attaches it, UpdateWebViewSourceInvoked
 * builds a comma-joined string and sets it as the view's Source, and RemoveContentInvoked or
 * Dispose detach it again.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Solririx.Numeratura.GUI
{
	public sealed partial class CMProgressBar : UserControl, IDisposable
	{
		private ScriptWebView _cm;


        public CMProgressBar()
		{
			InitializeComponent();
		}

        public void SetContent(ScriptWebView cm)
		{
			_cm = cm;
			// The check keeps repeated SetContent calls from adding the same view twice.
			if (!LayoutRoot.Children.Contains(_cm))
			{
				LayoutRoot.Children.Add(_cm);
			}
		}

        public void RemoveContentInvoked(object sender, EventArgs e)
		{
			LayoutRoot.Children.Remove(_cm);
		}

        public void UpdateWebViewSourceInvoked(int index, string sampleColor, string color)
		{
			var text = index.ToString();
			// For example, index 3, sampleColor "a" and a null color give a,3,"". The result goes
			// into the Uri constructor, so it must parse as a URI.
			var json = ConcatenateJsonStrings(new string[]
			{
				sampleColor,
				text,
				color ?? "\"\""
			});
			if (_cm != null)
			{
				// Runs the assignment on the control's UI thread and blocks until it finishes.
				base.Dispatcher.Invoke(delegate
				{
					_cm.Source = new Uri(json);
				});
			}
		}

        private string ConcatenateJsonStrings(string[] parts)
		{
			var text = ",";
			return string.Join(text, parts);
		}

        public void Dispose()
		{
			// Only detaches the view; _cm keeps its reference.
			LayoutRoot.Children.Remove(_cm);
		}
	}
}
