using System;
using System.Windows;
using System.Windows.Controls;
namespace TeklaStructuresPlugin {
	/// <summary>
	/// Interaction logic for ContentPanel class.
	/// </summary>
	public sealed partial class ContentPanel : UserControl, IDisposable {
		private bool disposed;
		/// <summary>
		/// Creates a new instance of the userControl class.
		/// </summary>
		public ContentPanel() {
			InitializeComponent();
		}
		/// <summary>
		/// Add child to the user control.
		/// </summary>
		/// <param name="control">the child control to be added.</param>
		public void AddContent(UIElement control) {
			this.contentGrid.Children.Add(control);
		}
		/// <summary>
		/// Remove all children from the user control.
		/// </summary>
		public void ClearContent() {
			foreach(object child in this.contentGrid.Children) {
				IDisposable disposable = child as IDisposable;
				if (disposable == null) continue;
					disposable.Dispose();
			}			
			this.contentGrid.Children.Clear();
		}
		protected void Dispose2(bool disposing) {
			if (this.disposed) return;
			if (disposing) this.ClearContent();
			this.disposed = true;
		}
		
		/// <summary>Release resources</summary>
		public void Dispose() {
			this.Dispose2(true);
			GC.SuppressFinalize(this);
		}		
	}
}
