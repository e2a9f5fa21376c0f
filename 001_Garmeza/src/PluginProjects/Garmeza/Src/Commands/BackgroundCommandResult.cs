/*
 * Adds a settable success flag and message to ListingBase, describing how a request turned out.
 */
using System.Windows;

internal class FileRequestBase : ListingBase {
		private bool success;

		private string message;

		public bool Success {
			get {
				return success;
			}
			set {
				success = value;
			}
		}

		public string Message {
			get {
				return message;
			}
			set {
				message = value;
			}
		}
	}
