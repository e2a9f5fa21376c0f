using System;

namespace ChangeSummary {

	public sealed partial class DrawingPreviewControl : System.Windows.Controls.UserControl, IDisposable
	{
		private bool disposed;
		public DrawingPreviewControl()
		{
			InitializeComponent();
		}

		public void AddElement(System.Windows.UIElement element)
		{
			this.previewGrid.Children.Add(element);
		}

		public void ClearElements()
		{
			foreach (object child in this.previewGrid.Children)
			{
				System.IDisposable disposable = child as System.IDisposable;
				disposable?.Dispose();
			}
			this.previewGrid.Children.Clear();
		}

		protected void ReleaseResources(bool disposing)
		{
			if (!disposed)
			{
				if (disposing)
				{
					ClearElements();
				}
				disposed = true;
			}
		}

		public void Dispose()
		{
			ReleaseResources(true);
			GC.SuppressFinalize(this);
		}
	}
}
