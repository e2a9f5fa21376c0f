/*
 * Queues the view model's qvp on the thread pool with this control's dispatcher whenever view
 * selection changes.
 */
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace Wizard
{
	public sealed partial class ExportControl : UserControl, IPropertyNotifier
	{
		private void OnViewSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			ThreadPool.QueueUserWorkItem(new WaitCallback(this.GetViewModel().qvp), base.Dispatcher);
		}
	}
}
