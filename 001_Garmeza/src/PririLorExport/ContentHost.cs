/*
 * A user control that holds UI elements in a grid and, when cleared or disposed, disposes each
 * child that implements IDisposable before removing it.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace PririLorExport
{
	public sealed partial class ContentHost : UserControl, IDisposable
	{
		private bool disposed;

		public ContentHost()
		{
			InitializeComponent();
		}

		public void AddElement(UIElement element)
		{
			contentGrid.Children.Add(element);
		}

		public void ClearElements()
		{
			foreach (object child in contentGrid.Children)
			{
				IDisposable disposable = child as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
			contentGrid.Children.Clear();
		}

		protected void ReleaseResources(bool disposing)
		{
			// The flag makes repeated Dispose calls do nothing, and children are cleared only when
			// disposing is true.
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
