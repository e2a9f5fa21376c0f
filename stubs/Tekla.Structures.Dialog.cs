// Stand-in for the Tekla Structures Open API (Tekla.Structures.Dialog, .Dialog.UIControls, .DialogInternal, .Catalogs), not Tekla's code.
using System;
using System.Windows.Forms;

namespace Tekla.Structures.Dialog
{
    /// <summary>The main window of the host.</summary>
    public class MainWindow : IWin32Window
    {
        private static readonly MainWindow MainFrame = new MainWindow();

        public static MainWindow Frame
        {
            get { return MainFrame; }
        }

        /// <summary>The window handle (none in this stand-in: there is no host window).</summary>
        public IntPtr Handle
        {
            get { return IntPtr.Zero; }
        }
    }

    /// <summary>Display unit types of dialog values; the code only casts numbers to it.</summary>
    public enum dotdiaUnitTypes_e
    {
    }
}

// The namespaces below are imported by some files that use none of their types; each holds only an
// internal marker so that the namespace exists.
namespace Tekla.Structures.Dialog.UIControls
{
    internal static class NamespaceMarker
    {
    }
}

namespace Tekla.Structures.DialogInternal
{
    internal static class NamespaceMarker
    {
    }
}

namespace Tekla.Structures.Catalogs
{
    internal static class NamespaceMarker
    {
    }
}

namespace Tekla.Structures.Model.Application
{
    internal static class NamespaceMarker
    {
    }
}

namespace Tekla.Structures.Model.UI.Application
{
    internal static class NamespaceMarker
    {
    }
}
